/*
 * Gives a test a logger on a pty. socat creates the pty at Port and runs LoggerStandIn.exe, which
 * is given the records file and the port path. The constructor returns only once the adapter file
 * named after Port exists. Dispose ends socat and waits for that file to go away.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// The logger stand-in on its own records, wired by socat to a pty. Its adapter file appears in
    /// CLU_USB_DIR while it runs.
    /// </summary>
    internal sealed class LoggerRun : IDisposable
    {
        public readonly string Port;
        public readonly string AdapterFile;
        private readonly Process mSocat;

        public LoggerRun(params string[] records)
        {
            // This first use of TestEnv runs its static constructor, which sets CLU_USB_DIR before
            // it is read below.
            string dir = TestEnv.NewTempDir();
            string recordsFile = Path.Combine(dir, "records.txt");
            File.WriteAllLines(recordsFile, records);
            // The random eight-character suffix keeps each run's port, and so its adapter file
            // name, distinct.
            Port = Path.Combine(dir, "clu" + Guid.NewGuid().ToString("N").Substring(0, 8));
            AdapterFile = Path.Combine(Environment.GetEnvironmentVariable("CLU_USB_DIR"), Path.GetFileName(Port));
            string logger = Path.Combine(TestEnv.BinDir, "LoggerStandIn.exe");
            ProcessStartInfo start = new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0,ignoreeof \"EXEC:mono " + logger + " " + recordsFile + " " + Port + "\"");
            start.UseShellExecute = false;
            mSocat = Process.Start(start);
            FormDriver.WaitFor(() => File.Exists(AdapterFile), "the logger's adapter file");
        }

        public void Dispose()
        {
            // Killing an already exited process throws, so it is checked first.
            if (!mSocat.HasExited)
            {
                mSocat.Kill();
            }
            mSocat.WaitForExit();
            FormDriver.WaitFor(() => !File.Exists(AdapterFile), "the logger to end");
        }
    }
}
