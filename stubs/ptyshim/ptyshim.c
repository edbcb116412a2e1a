/* LD_PRELOAD shim for the device stand-in: on a pseudo-terminal (Unix98 pty slave) the
 * modem-line ioctls TIOCMBIS/TIOCMBIC/TIOCMSET/TIOCMGET fail, which makes SerialPort.Open()
 * fail on Mono; here they answer success (TIOCMGET: DTR, RTS, CTS, DSR, CD up). Every other
 * call goes to the real ioctl. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

int ioctl(int fd, unsigned long req, ...)
{
	static int (*real)(int, unsigned long, ...);
	struct stat st;
	va_list ap;
	void *arg;

	va_start(ap, req);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	if ((req == TIOCMBIS || req == TIOCMBIC || req == TIOCMSET || req == TIOCMGET)
	    && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
	    && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143) {
		if (req == TIOCMGET && arg)
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
		return 0;
	}
	return real(fd, req, arg);
}
