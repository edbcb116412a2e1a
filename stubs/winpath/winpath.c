/* Stand-in for Windows path handling, preloaded into Mono (LD_PRELOAD=stubs/bin/libwinpath.so):
 * the program builds paths with backslashes ("Documents\NoPass\Backups\Encrypt\...", "Decrypt\"),
 * which Windows takes as separators and Linux as name characters; Mono 6.8's MONO_IOMAP maps only
 * file opens (not mkdir, stat, unlink, rename, opendir). This turns each '\' into '/' in the path
 * arguments of the libc calls that Mono's file layer and libgdiplus make. */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <unistd.h>
#include <utime.h>

static const char *fix(const char *p, char *buf)
{
    if (!p || !strchr(p, '\\')) return p;
    snprintf(buf, PATH_MAX, "%s", p);
    for (char *c = buf; *c; c++) if (*c == '\\') *c = '/';
    return buf;
}
#define REAL(name) static __typeof__(&name) f; if (!f) f = (__typeof__(&name))dlsym(RTLD_NEXT, #name)
#define ONE(ret, name, params, args) ret name params \
    { REAL(name); char b[PATH_MAX]; p = fix(p, b); return f args; }
#define TWO(name) int name(const char *p, const char *q) \
    { REAL(name); char b[PATH_MAX], c[PATH_MAX]; return f(fix(p, b), fix(q, c)); }

ONE(int, access, (const char *p, int m), (p, m))
ONE(int, chdir, (const char *p), (p))
ONE(int, chmod, (const char *p, mode_t m), (p, m))
ONE(int, mkdir, (const char *p, mode_t m), (p, m))
ONE(int, rmdir, (const char *p), (p))
ONE(int, unlink, (const char *p), (p))
ONE(DIR *, opendir, (const char *p), (p))
ONE(int, stat, (const char *p, struct stat *s), (p, s))
ONE(int, lstat, (const char *p, struct stat *s), (p, s))
ONE(int, utime, (const char *p, const struct utimbuf *t), (p, t))
ONE(int, utimes, (const char *p, const struct timeval *t), (p, t))
ONE(char *, realpath, (const char *p, char *r), (p, r))
ONE(ssize_t, readlink, (const char *p, char *r, size_t n), (p, r, n))
ONE(FILE *, fopen, (const char *p, const char *m), (p, m))
TWO(rename)
TWO(link)
TWO(symlink)

int open(const char *p, int flags, ...)
{
    REAL(open);
    char b[PATH_MAX]; va_list ap; va_start(ap, flags);
    mode_t m = (flags & (O_CREAT | O_TMPFILE)) ? va_arg(ap, mode_t) : 0;
    va_end(ap);
    return f(fix(p, b), flags, m);
}
