/* Stand-in for a serial line's modem lines, for tests against a pseudo-terminal.
 * A pty has no modem lines, so the TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC ioctls fail on it
 * with ENOTTY, and Mono's SerialPort.Open fails ("Inappropriate ioctl for device"). Loaded with
 * LD_PRELOAD, this library answers those four as a real line would, keeping the lines' state, and
 * leaves every other call alone. A real serial port needs none of it.
 * Build: gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

/* Lines the other end drives are up: clear to send, data set ready, carrier detect. */
static int modem_lines = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;

    switch (request) {
    case TIOCMGET:
        *(int *)arg = modem_lines;
        break;
    case TIOCMSET:
        modem_lines = *(int *)arg;
        break;
    case TIOCMBIS:
        modem_lines |= *(int *)arg;
        break;
    case TIOCMBIC:
        modem_lines &= ~*(int *)arg;
        break;
    default:
        return result;
    }
    errno = 0;
    return 0;
}
