/*
 * Stand-in for a serial port's modem lines (not part of the project's code).
 * A pseudo-terminal has no modem lines, so ioctl(TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC)
 * fails with ENOTTY and Mono's SerialPort.Open then throws "Inappropriate ioctl for device".
 * Preloaded (LD_PRELOAD), this library passes every ioctl through unchanged and, only when
 * one of those four calls fails with ENOTTY, keeps the line bits itself and reports success.
 * Build: gcc -shared -fPIC -o libptyserial.so ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int (*real_ioctl)(int, unsigned long, void *);
static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && arg) {
        switch (request) {
        case TIOCMGET: *(int *)arg = lines; return 0;
        case TIOCMSET: lines = *(int *)arg; return 0;
        case TIOCMBIS: lines |= *(int *)arg; return 0;
        case TIOCMBIC: lines &= ~*(int *)arg; return 0;
        }
    }
    return rc;
}
