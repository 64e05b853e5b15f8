/*
 * ptyshim.c - LD_PRELOAD library that plays the USB-serial adapter's modem lines for the board stand-in (stubs/board.py).
 * A pseudo-terminal refuses the modem-line ioctls and, for high or non-standard rates, the serial-info ioctls with
 * ENOTTY, so Mono's SerialPort cannot open it. When the real call fails with ENOTTY, this answers them itself:
 * TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with the DTR/RTS bits remembered per fd, TIOCGSERIAL with a zeroed
 * serial_struct that has a baud_base, TIOCSSERIAL accepted. Every other call is passed through unchanged.
 * Build: gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl
 * Use:   LD_PRELOAD=$PWD/stubs/ptyshim.so mono ImageTool.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

#define MAX_FD 1024
#define LINES (TIOCM_DTR | TIOCM_RTS)

static int lines[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int ret = real_ioctl(fd, request, arg);
    if (ret == 0 || errno != ENOTTY || fd < 0 || fd >= MAX_FD)
        return ret;
    switch (request)
    {
    case TIOCMGET: *(int *)arg = lines[fd]; return 0;
    case TIOCMSET: lines[fd] = *(int *)arg & LINES; return 0;
    case TIOCMBIS: lines[fd] |= *(int *)arg & LINES; return 0;
    case TIOCMBIC: lines[fd] &= ~*(int *)arg; return 0;
    case TIOCGSERIAL:
        memset(arg, 0, sizeof(struct serial_struct));
        ((struct serial_struct *)arg)->baud_base = 24000000;
        return 0;
    case TIOCSSERIAL: return 0;
    }
    return ret;
}
