/* Part of the bill-acceptor stand-in: gives the stand-in's pseudo-terminal the modem lines a serial
 * port has. A pseudo-terminal refuses the modem-line requests (TIOCMGET, TIOCMSET, TIOCMBIS,
 * TIOCMBIC) with ENOTTY, so a port opened with DTR fails to open on it. Loaded with LD_PRELOAD into
 * the player, this answers those four requests on a terminal, only when the real ioctl says ENOTTY,
 * keeping each line's bits; everything else passes through to libc. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    int *bits = arg;
    if (result == 0 || errno != ENOTTY || fd < 0 || fd >= 1024 || !bits || !isatty(fd)) return result;
    switch (request)
    {
        case TIOCMGET: *bits = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
        case TIOCMSET: lines[fd] = *bits; return 0;
        case TIOCMBIS: lines[fd] |= *bits; return 0;
        case TIOCMBIC: lines[fd] &= ~*bits; return 0;
        default: errno = ENOTTY; return result;
    }
}
