/* Stand-in for IEXPLORE.EXE (built by stubs/build.sh into stubs/bin/IEXPLORE.EXE, found on PATH
 * by Process.Start("IEXPLORE.EXE", url)). Reads the "NoPassShare" shared memory that
 * Util.WriteDataToShare left (GB2312 bytes of "<n>UserName:<user>PassWord:<password>", n = the
 * character count after the digits) and prints the URL and user name it was handed. */
#define _GNU_SOURCE
#include <fcntl.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    struct stat st;
    int fd = shm_open("/NoPassShare", O_RDONLY, 0);
    char *d = fd >= 0 && !fstat(fd, &st) && st.st_size ? mmap(NULL, st.st_size, PROT_READ, MAP_SHARED, fd, 0) : MAP_FAILED;
    printf("IEXPLORE.EXE: url=%s\n", argc > 1 ? argv[1] : "");
    if (d == MAP_FAILED) { printf("IEXPLORE.EXE: no NoPassShare data\n"); return 0; }
    size_t i = 0, end, n = 0;
    while (i < (size_t)st.st_size && d[i] >= '0' && d[i] <= '9') n = n * 10 + (d[i++] - '0');
    for (end = i; n && end < (size_t)st.st_size; n--) end += (unsigned char)d[end] >= 0x80 ? 2 : 1; /* GB2312: 2 bytes a non-ASCII char */
    if (end > (size_t)st.st_size) end = st.st_size;
    char *u = memmem(d + i, end - i, "UserName:", 9), *p = u ? memmem(u + 9, d + end - u - 9, "PassWord:", 9) : NULL;
    if (!u || !p) { printf("IEXPLORE.EXE: NoPassShare holds no user name\n"); return 0; }
    size_t len = p - u - 9 < 500 ? p - u - 9 : 500, ol = 1023;
    char out[1024], *ip = u + 9, *op = out;
    iconv_t cd = iconv_open("UTF-8", "GB2312");
    if (cd == (iconv_t)-1 || iconv(cd, &ip, &len, &op, &ol) == (size_t)-1) op = out + snprintf(out, sizeof out, "%.*s", (int)(ip - u - 9 + len), u + 9);
    *op = 0;
    printf("IEXPLORE.EXE: user=%s (password: %d bytes)\n", out, (int)(d + end - p - 9));
    return 0;
}
