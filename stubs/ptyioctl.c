/*
 * Stand-in for the modem-control lines of a real serial port, for running on a
 * pseudo-terminal. Loaded with LD_PRELOAD, it wraps ioctl: a pty answers ENOTTY to
 * TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC, which Mono's SerialPort sends on every
 * open, so those four succeed here, and TIOCMGET reports no line set.
 * Build: gcc -shared -fPIC -o stubs/libptyioctl.so stubs/ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if ((result == -1) && (errno == ENOTTY) &&
        ((request == TIOCMGET) || (request == TIOCMSET) || (request == TIOCMBIS) || (request == TIOCMBIC)))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        result = 0;
    }
    return result;
}
