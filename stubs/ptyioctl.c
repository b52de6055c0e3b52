/* Stand-in for what a real serial port answers: preloaded (LD_PRELOAD) so that Mono's SerialPort
 * opens a pseudo-terminal (the board stand-in) at 256000 baud. Only the custom-baud and
 * modem-signal ioctls on pseudo-terminals (major 136-143) are answered here, with 0. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <linux/serial.h>

int ioctl(int fd, unsigned long request, ...)
{
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    struct stat st;
    if ((request == TIOCGSERIAL || request == TIOCSSERIAL || request == TIOCMGET || request == TIOCMSET
         || request == TIOCMBIS || request == TIOCMBIC)
        && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143) {
        if (request == TIOCGSERIAL) memset(arg, 0, sizeof(struct serial_struct));
        if (request == TIOCMGET) *(int *)arg = 0;
        return 0;
    }
    int (*real_ioctl)(int, unsigned long, void *) = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
