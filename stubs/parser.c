/*
 * Stand-in on Linux for the Windows DLL parser.dll, loaded by Mono as libparser.so for
 * DllImport("parser.dll") in src/JALNEREL/Lib/Tools.cs. It gives GetMACAddress, GetCPUInfo and
 * GetIDEDiskSerialNumber, each filling the caller's buffer (*info, at most 63 bytes and the NUL)
 * from this machine, or with an empty string where the machine has no such value.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define INFO_SIZE 64

/* Copies s without surrounding blanks into out, at most size - 1 bytes; returns the length. */
static size_t trim_copy(const char *s, char *out, size_t size)
{
    while (isspace((unsigned char)*s)) s++;
    size_t len = strlen(s);
    while (len > 0 && isspace((unsigned char)s[len - 1])) len--;
    if (len > size - 1) len = size - 1;
    memcpy(out, s, len);
    out[len] = 0;
    return len;
}

/* Reads the first line of a file into out without surrounding blanks; returns its length. */
static size_t read_first_line(const char *path, char *out, size_t size)
{
    char line[256] = "";
    FILE *f = fopen(path, "r");
    if (f) {
        if (!fgets(line, sizeof line, f)) line[0] = 0;
        fclose(f);
    }
    return trim_copy(line, out, size);
}

/* The entries of a folder sorted by name; free with free_names. */
static int sorted_names(const char *folder, struct dirent ***names)
{
    int n = scandir(folder, names, NULL, alphasort);
    return n < 0 ? 0 : n;
}

static void free_names(struct dirent **names, int n)
{
    for (int i = 0; i < n; i++) free(names[i]);
    free(names);
}

void GetMACAddress(char **info)
{
    struct dirent **names;
    int n = sorted_names("/sys/class/net", &names);
    char *out = *info;
    out[0] = 0;
    for (int i = 0; i < n && !out[0]; i++) {
        const char *name = names[i]->d_name;
        if (name[0] == '.' || strcmp(name, "lo") == 0) continue;
        char path[512], address[INFO_SIZE];
        snprintf(path, sizeof path, "/sys/class/net/%s/address", name);
        if (!read_first_line(path, address, sizeof address)) continue;
        if (strspn(address, "0:") == strlen(address)) continue;
        for (char *c = address; *c; c++) *c = *c == ':' ? '-' : toupper((unsigned char)*c);
        strcpy(out, address);
    }
    free_names(names, n);
}

void GetCPUInfo(char **info)
{
    static const char *fields[] = { "model name", "CPU part" };
    char *out = *info;
    out[0] = 0;
    for (int k = 0; k < 2 && !out[0]; k++) {
        FILE *f = fopen("/proc/cpuinfo", "r");
        if (!f) return;
        char line[512];
        while (!out[0] && fgets(line, sizeof line, f)) {
            char *colon = strchr(line, ':');
            if (!colon || strncmp(line, fields[k], strlen(fields[k])) != 0) continue;
            trim_copy(colon + 1, out, INFO_SIZE);
        }
        fclose(f);
    }
}

void GetIDEDiskSerialNumber(char **info)
{
    struct dirent **names;
    int n = sorted_names("/sys/block", &names);
    char *out = *info;
    out[0] = 0;
    for (int i = 0; i < n && !out[0]; i++) {
        if (names[i]->d_name[0] == '.') continue;
        char path[512];
        snprintf(path, sizeof path, "/sys/block/%s/device/serial", names[i]->d_name);
        read_first_line(path, out, INFO_SIZE);
    }
    free_names(names, n);
}
