#!/usr/bin/env bash
# Starts the logger stand-in on a records file behind a pty (socat), then the program with the
# modem-line shim, as if the logger were attached through its USB-serial adapter.
#   bash stubs/start-with-logger.sh [records file]    (default: stubs/LoggerStandIn/sample-records.txt)
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
records=$(realpath "${1:-$root/stubs/LoggerStandIn/sample-records.txt}")
export CLU_USB_DIR=${CLU_USB_DIR:-/tmp/clu-usb}
port=${CLU_PORT:-/tmp/clu-port}
if [ -z "${DISPLAY:-}" ]; then
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    export DISPLAY=:99
fi
dotnet build "$root/ClampLoggerUtility.slnx" >/dev/null
mkdir -p "$CLU_USB_DIR"
adapter="$CLU_USB_DIR/$(basename "$port")"
# however the logger ends (Ctrl+C, socat, the script's end), it is unplugged: its adapter file goes
{ socat PTY,link="$port",raw,echo=0,ignoreeof EXEC:"mono $root/stubs/LoggerStandIn/bin/Debug/net48/LoggerStandIn.exe $records $port" || true; rm -f "$adapter"; } &
logger_pid=$!
trap 'set +e; pkill -P $logger_pid socat; wait $logger_pid' EXIT
for i in $(seq 1 100); do [ -e "$adapter" ] && break; sleep 0.1; done
cd "$root/SimpleErectricPowerChecker/bin/Debug/net48"
LD_PRELOAD="$root/stubs/native/bin/libmodemshim.so" MONO_IOMAP=all mono ClampLoggerUtility.exe
