/*
 * Stand-in on Linux for the Windows DLL shell32.dll, loaded by Mono as libshell32.so for
 * DllImport("shell32.dll") in src/JALNEREL/Lib/Tools.cs. It gives ShellExecute, which opens a
 * file with the desktop's opener, xdg-open (Debian's xdg-utils), for the verb OPEN.
 */
#include <spawn.h>
#include <strings.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

int ShellExecute(void *hwnd, const char *operation, const char *file, const char *parameters,
                 const char *directory, int show)
{
    (void)hwnd; (void)parameters; (void)directory; (void)show;
    if (!operation || strcasecmp(operation, "open") != 0) return 31; /* SE_ERR_NOASSOC */
    if (!file || access(file, F_OK) != 0) return 2;                  /* SE_ERR_FNF */
    /* A shell starts the opener in the background and ends at once, so the opener runs on
       without this process waiting for it. */
    char *argv[] = { "sh", "-c", "xdg-open \"$1\" >/dev/null 2>&1 &", "sh", (char *)file, NULL };
    pid_t pid;
    if (posix_spawnp(&pid, "sh", NULL, NULL, argv, environ) != 0) return 0;
    waitpid(pid, NULL, 0);
    return 42;
}
