/*
 * Stand-in for the modem lines of a USB-serial adapter (LD_PRELOAD library).
 * Here the logger's port is a pty made by socat. Mono's SerialPort.Open sets DTR/RTS with
 * ioctl(TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC), which a pty refuses with ENOTTY. This wrapper lets
 * those four requests succeed where the kernel answers ENOTTY (TIOCMGET then reads no lines set);
 * every other ioctl goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl) {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg) {
            *(int *)arg = 0;
        }
        errno = 0;
        return 0;
    }
    return result;
}
