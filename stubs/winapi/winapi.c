/* Stand-in for the Windows user32 / kernel32 / shell32 entry points that NoPass.exe P/Invokes,
 * for running under Mono on Linux (wired in by the dllmap lines of NoPass.exe.config, built by
 * stubs/build.sh into stubs/bin/libwinapi.so). Does the real work where there is some (INI read,
 * wallpaper path, drop-shadow setting, named shared memory, a GDI+ icon handle); the rest only
 * print what they were asked on stderr and answer so the caller goes on.
 * Strings arrive as UTF-8 char*: Mono marshals CharSet.Ansi and CharSet.Auto that way on Linux. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <libgen.h>
#include <limits.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define LOG(...) fprintf(stderr, "winapi: " __VA_ARGS__)
#define S(s) ((s) ? (s) : "(null)")
extern char **environ;
static __thread int last_error;

/* ---- kernel32: INI ---- */
static char *trim(char *s)
{
    if (!strncmp(s, "\xEF\xBB\xBF", 3)) s += 3;
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && strchr(" \t\r\n", e[-1])) *--e = 0;
    return s;
}

int GetPrivateProfileString(const char *sec, const char *key, const char *def, char *out, int size, const char *path)
{
    char p[PATH_MAX], line[1024], cur[256] = "", val[1024];
    snprintf(val, sizeof val, "%s", def ? def : "");
    snprintf(p, sizeof p, "%s", S(path));
    for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
    FILE *f = fopen(p, "r");
    for (int found = 0; f && !found && fgets(line, sizeof line, f);) {
        char *s = trim(line), *eq = strchr(s, '=');
        if (*s == '[') { if (strchr(s, ']')) *strchr(s, ']') = 0; snprintf(cur, sizeof cur, "%s", trim(s + 1)); }
        else if (eq && *s != ';' && sec && key && !strcasecmp(cur, sec) && (*eq = 0, !strcasecmp(trim(s), key))) {
            char *v = trim(eq + 1); size_t n = strlen(v);
            if (n >= 2 && (*v == '"' || *v == '\'') && v[n - 1] == *v) { v[n - 1] = 0; v++; }
            snprintf(val, sizeof val, "%s", v); found = 1;
        }
    }
    if (f) fclose(f);
    int n = size > 0 ? (int)strlen(val) : 0;
    if (n > size - 1) n = size - 1;
    if (size > 0) { memcpy(out, val, n); out[n] = 0; }
    LOG("GetPrivateProfileString([%s] %s, %s) -> \"%.*s\"%s\n", S(sec), S(key), p, n, val, f ? "" : " (no file)");
    return n;
}

/* ---- kernel32: named shared memory (handle = fd + 0x10000) ---- */
#define H(fd) ((void *)(intptr_t)((fd) + 0x10000))
#define FD(h) ((int)((intptr_t)(h) - 0x10000))
static struct { void *addr; size_t len; } views[64];

static void shm_name(char *o, size_t n, const char *name)
{
    snprintf(o, n, "/%s", name);
    for (char *c = o + 1; *c; c++) if (*c == '/' || *c == '\\') *c = '_';
}

void *CreateFileMapping(int hFile, void *attr, unsigned prot, unsigned hi, unsigned lo, const char *name)
{
    char nm[256]; off_t size = ((off_t)hi << 32) | lo; struct stat st;
    if (!name) { LOG("CreateFileMapping(unnamed) unsupported\n"); last_error = 87; return NULL; }
    shm_name(nm, sizeof nm, name);
    int fd = shm_open(nm, O_RDWR | O_CREAT | O_EXCL, 0600);
    last_error = 0;
    if (fd < 0 && errno == EEXIST) { fd = shm_open(nm, O_RDWR, 0600); last_error = 183; /* ERROR_ALREADY_EXISTS */ }
    if (fd < 0 || fstat(fd, &st) || (st.st_size < size && ftruncate(fd, size))) { last_error = 5; if (fd >= 0) close(fd); fd = -0x10000; }
    LOG("CreateFileMapping(%s, %lld bytes) -> %s\n", nm, (long long)size, fd >= 0 ? (last_error ? "opened existing" : "created") : strerror(errno));
    return H(fd);
}

void *OpenFileMapping(int access, int inherit, const char *name)
{
    char nm[256];
    shm_name(nm, sizeof nm, S(name));
    int fd = shm_open(nm, (access & 2) ? O_RDWR : O_RDONLY, 0);
    last_error = fd < 0 ? 2 : 0;
    LOG("OpenFileMapping(%s) -> %s\n", nm, fd < 0 ? strerror(errno) : "ok");
    return H(fd);
}

void *MapViewOfFile(void *h, unsigned access, unsigned hi, unsigned lo, unsigned n)
{
    struct stat st; off_t off = ((off_t)hi << 32) | lo; int fd = FD(h);
    size_t len = n ? n : (!fstat(fd, &st) && st.st_size > off ? (size_t)(st.st_size - off) : 0);
    int rw = (access & 2) != 0, i;
    void *p = len ? mmap(NULL, len, PROT_READ | (rw || (access & 1) ? PROT_WRITE : 0), (access & 1) && !rw ? MAP_PRIVATE : MAP_SHARED, fd, off) : MAP_FAILED;
    for (i = 0; p != MAP_FAILED && i < 64 && views[i].addr; i++);
    if (p != MAP_FAILED && i < 64) { views[i].addr = p; views[i].len = len; }
    LOG("MapViewOfFile(fd %d, access 0x%x, %zu bytes) -> %p\n", fd, access, len, p == MAP_FAILED ? NULL : p);
    last_error = p == MAP_FAILED ? 8 : 0;
    return p == MAP_FAILED ? NULL : p;
}

int UnmapViewOfFile(void *p)
{
    for (int i = 0; i < 64; i++)
        if (p && views[i].addr == p) { munmap(p, views[i].len); views[i].addr = NULL; return 1; }
    return 0;
}

int CloseHandle(void *h)
{
    int fd = FD(h);
    return fd >= 0 && fd < 0x10000 && close(fd) == 0;
}

int GetLastError(void) { return last_error; }
void *GetModuleHandle(const char *name) { LOG("GetModuleHandle(%s)\n", S(name)); return dlopen(NULL, RTLD_LAZY); }

/* ---- user32: system parameters ---- */
static int drop_shadow = 1;

int SystemParametersInfo(int action, int ui, void *pv, int winini)
{
    Dl_info di; char so[PATH_MAX], wp[PATH_MAX];
    switch (action) {
    case 0x73: /* SPI_GETDESKWALLPAPER: pv is a char buffer of ui chars */
        if (!dladdr((void *)SystemParametersInfo, &di) || !realpath(di.dli_fname, so)) return 0;
        snprintf(wp, sizeof wp, "%s/../winapi/wallpaper.png", dirname(so));
        if (!realpath(wp, so)) return 0;
        snprintf((char *)pv, ui, "%s", so);
        LOG("SystemParametersInfo(GETDESKWALLPAPER) -> %s\n", so);
        return 1;
    case 0x1024: *(int *)pv = drop_shadow; LOG("SystemParametersInfo(GETDROPSHADOW) -> %d\n", drop_shadow); return 1;
    case 0x1025: drop_shadow = (int)(intptr_t)pv != 0; LOG("SystemParametersInfo(SETDROPSHADOW, %d)\n", drop_shadow); return 1;
    }
    LOG("SystemParametersInfo(0x%x) not handled\n", action);
    return 0;
}

/* ---- shell32 ---- */
typedef struct { void *hIcon; intptr_t iIcon; uint32_t attr; char name[260], type[80]; } SHFILEINFOA;

/* Under Mono an HICON is a libgdiplus bitmap (what Icon.FromHandle / Bitmap.FromHicon expect). */
static void *blank_icon(void)
{
    void *g = dlopen("libgdiplus.so.0", RTLD_LAZY), *bmp = NULL, *ic = NULL;
    int (*scan0)(int, int, int, int, void *, void **) = g ? dlsym(g, "GdipCreateBitmapFromScan0") : NULL;
    int (*hicon)(void *, void **) = g ? dlsym(g, "GdipCreateHICONFromBitmap") : NULL;
    int (*dispose)(void *) = g ? dlsym(g, "GdipDisposeImage") : NULL;
    if (scan0 && hicon && dispose && scan0(32, 32, 0, 0x26200A /* 32bppARGB */, NULL, &bmp) == 0) { hicon(bmp, &ic); dispose(bmp); }
    return ic;
}

void *SHGetFileInfo(const char *path, unsigned attrs, SHFILEINFOA *fi, unsigned cb, unsigned flags)
{
    const char *b = path ? strrchr(path, '\\') : NULL, *slash = path ? strrchr(path, '/') : NULL, *ext;
    if (!b || slash > b) b = slash;
    b = b ? b + 1 : S(path);
    ext = strrchr(b, '.');
    memset(fi, 0, sizeof *fi);
    snprintf(fi->name, sizeof fi->name, "%s", b);
    snprintf(fi->type, sizeof fi->type, "%s File", ext ? ext + 1 : "");
    if (flags & 0x100) fi->hIcon = blank_icon();   /* SHGFI_ICON */
    LOG("SHGetFileInfo(%s, flags 0x%x) -> icon %p\n", S(path), flags, fi->hIcon);
    return (void *)(intptr_t)(!(flags & 0x100) || fi->hIcon);
}

void *ShellExecute(void *hwnd, const char *op, const char *file, const char *params, const char *dir, int show)
{
    char buf[1024], *argv[32] = {(char *)S(file)}; int argc = 1; pid_t pid;
    snprintf(buf, sizeof buf, "%s", S(params));
    for (char *t = strtok(buf, " "); t && argc < 31; t = strtok(NULL, " ")) argv[argc++] = t;
    int e = posix_spawnp(&pid, S(file), NULL, NULL, argv, environ);
    LOG("ShellExecute(%s, %s, \"%s\") -> %s\n", S(op), S(file), S(params), e ? strerror(e) : "started");
    return (void *)(intptr_t)(e ? 2 /* SE_ERR_FNF */ : 33);
}

/* ---- user32: windows, hooks, session (no Windows desktop here: log and go on) ---- */
static int hooks;
int SetWindowsHookEx(int id, void *proc, void *mod, int tid) { LOG("SetWindowsHookEx(%d) -> %d (never fires)\n", id, hooks + 1); return ++hooks; }
int UnhookWindowsHookEx(int h) { LOG("UnhookWindowsHookEx(%d)\n", h); return 1; }
int CallNextHookEx(int h, int code, int w, void *l) { return 0; }
int FindWindow(const char *cls, const char *name) { LOG("FindWindow(%s, %s) -> 0\n", S(cls), S(name)); return 0; }
int ShowWindow(intptr_t hwnd, int cmd) { LOG("ShowWindow(%p, %d)\n", (void *)hwnd, cmd); return 0; }
int LockWorkStation(void) { LOG("LockWorkStation()\n"); return 1; }
int ReleaseCapture(void) { LOG("ReleaseCapture()\n"); return 1; }
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t w, intptr_t l) { LOG("SendMessage(%p, 0x%x, 0x%lx, 0x%lx)\n", (void *)hwnd, msg, (long)w, (long)l); return 0; }
int PostMessage(intptr_t hwnd, int msg, intptr_t w, intptr_t l) { LOG("PostMessage(%p, 0x%x, 0x%lx, 0x%lx)\n", (void *)hwnd, msg, (long)w, (long)l); return 1; }
int EnumChildWindows(void *parent, void *proc, void *l) { LOG("EnumChildWindows(%p) -> no children\n", parent); return 0; }
int GetClassNameA(void *hwnd, char *buf, int n) { if (n > 0) *buf = 0; return 0; }
int RegisterWindowMessageA(const char *s) { unsigned h = 5381; for (const char *c = S(s); *c; c++) h = h * 33 + (unsigned char)*c; LOG("RegisterWindowMessage(%s)\n", S(s)); return 0xC000 + h % 0x4000; }
int SendMessageTimeoutA(void *hwnd, int msg, int w, int l, int fl, int ms, int *res) { LOG("SendMessageTimeout(%p, 0x%x)\n", hwnd, msg); *res = 0; return 0; }

/* Declared in the code but not called today: answer plainly. */
typedef struct { unsigned cb, time; } LASTINPUTINFO;
int GetLastInputInfo(LASTINPUTINFO *l) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); l->time = t.tv_sec * 1000u + t.tv_nsec / 1000000; return 1; }
void *FindWindowEx(void *parent, unsigned after, const char *cls, const char *name) { LOG("FindWindowEx(%s, %s) -> 0\n", S(cls), S(name)); return NULL; }
int SetForegroundWindow(void *hwnd) { LOG("SetForegroundWindow(%p)\n", hwnd); return 1; }
void SwitchToThisWindow(void *hwnd, int altTab) { LOG("SwitchToThisWindow(%p, %d)\n", hwnd, altTab); }
void *GetForegroundWindow(void) { return NULL; }
int GetWindowRect(void *hwnd, int *r) { memset(r, 0, 16); return 0; }
int SetClassLong(void *hwnd, int i, int v) { return 0; }
int GetClassLong(void *hwnd, int i) { return 0; }
int SetProcessWorkingSetSize(void *p, int mn, int mx) { return 1; }
int GetCurrentThreadId(void) { return gettid(); }
int mouse_event(int f, int dx, int dy, int b, int x) { return 0; }
