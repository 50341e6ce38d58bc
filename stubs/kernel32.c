/*
 * Stand-in on Linux for the Windows DLL kernel32, loaded by Mono as libkernel32.so for
 * DllImport("kernel32") and ("kernel32.dll") in src/JALNEREL/Lib/Tools.cs. It gives only the
 * functions Tools calls: WritePrivateProfileString and GetPrivateProfileString (INI files),
 * GetCurrentProcess and SetProcessWorkingSetSize (memory trim).
 */
#include <ctype.h>
#include <malloc.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The lines of an INI file, without their line breaks. */
typedef struct { char **line; int count; } Lines;

static void add_line(Lines *l, int at, const char *text)
{
    l->line = realloc(l->line, (l->count + 1) * sizeof(char *));
    memmove(l->line + at + 1, l->line + at, (l->count - at) * sizeof(char *));
    l->line[at] = strdup(text);
    l->count++;
}

static void remove_lines(Lines *l, int from, int to)
{
    for (int i = from; i < to; i++) free(l->line[i]);
    memmove(l->line + from, l->line + to, (l->count - to) * sizeof(char *));
    l->count -= to - from;
}

static Lines read_lines(const char *path)
{
    Lines l = { NULL, 0 };
    FILE *f = fopen(path, "r");
    if (!f) return l;
    char *buf = NULL;
    size_t cap = 0;
    ssize_t n;
    while ((n = getline(&buf, &cap, f)) >= 0) {
        while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = 0;
        add_line(&l, l.count, buf);
    }
    free(buf);
    fclose(f);
    return l;
}

static void free_lines(Lines *l)
{
    remove_lines(l, 0, l->count);
    free(l->line);
}

/* Copies s without surrounding blanks into out, at most size - 1 bytes. */
static void trimmed(const char *s, size_t len, char *out, size_t size)
{
    while (len > 0 && isspace((unsigned char)*s)) { s++; len--; }
    while (len > 0 && isspace((unsigned char)s[len - 1])) len--;
    if (len > size - 1) len = size - 1;
    memcpy(out, s, len);
    out[len] = 0;
}

/* The section name of a [section] line, or 0 when the line is not one. */
static int section_name(const char *line, char *out, size_t size)
{
    while (isspace((unsigned char)*line)) line++;
    const char *end = strchr(line, ']');
    if (*line != '[' || !end) return 0;
    trimmed(line + 1, end - line - 1, out, size);
    return 1;
}

/* The index of the [section] line, or -1; *end gets the index past the section's last line. */
static int find_section(const Lines *l, const char *section, int *end)
{
    char name[1024];
    int start = -1;
    for (int i = 0; i < l->count; i++) {
        if (!section_name(l->line[i], name, sizeof name)) continue;
        if (start >= 0) { *end = i; return start; }
        if (strcasecmp(name, section) == 0) start = i;
    }
    *end = l->count;
    return start;
}

/* The index of the key's line within lines from..to, or -1. */
static int find_key(const Lines *l, int from, int to, const char *key)
{
    char name[1024];
    for (int i = from; i < to; i++) {
        const char *eq = strchr(l->line[i], '=');
        if (!eq) continue;
        trimmed(l->line[i], eq - l->line[i], name, sizeof name);
        if (strcasecmp(name, key) == 0) return i;
    }
    return -1;
}

long long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (!section || !path) return 0;
    Lines l = read_lines(path);
    int end, start = find_section(&l, section, &end);
    char *entry = NULL;
    if (key && value) {
        entry = malloc(strlen(key) + strlen(value) + 2);
        sprintf(entry, "%s=%s", key, value);
    }
    if (!key) {
        if (start >= 0) remove_lines(&l, start, end);
    } else if (start < 0) {
        if (entry) {
            char *header = malloc(strlen(section) + 3);
            sprintf(header, "[%s]", section);
            add_line(&l, l.count, header);
            add_line(&l, l.count, entry);
            free(header);
        }
    } else {
        int at = find_key(&l, start + 1, end, key);
        if (at >= 0 && !entry) {
            remove_lines(&l, at, at + 1);
        } else if (at >= 0) {
            free(l.line[at]);
            l.line[at] = strdup(entry);
        } else if (entry) {
            /* After the section's last non-blank line, so blank lines before the next stay. */
            int last = end;
            while (last > start + 1 && l.line[last - 1][strspn(l.line[last - 1], " \t")] == 0) last--;
            add_line(&l, last, entry);
        }
    }
    free(entry);
    FILE *f = fopen(path, "w");
    if (f) {
        for (int i = 0; i < l.count; i++) fprintf(f, "%s\n", l.line[i]);
        fclose(f);
    }
    free_lines(&l);
    return f ? 1 : 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
    if (!buf || size <= 0) return 0;
    Lines l = read_lines(path ? path : "");
    int end, start = section && key ? find_section(&l, section, &end) : -1;
    int at = start >= 0 ? find_key(&l, start + 1, end, key) : -1;
    if (at >= 0) {
        const char *value = strchr(l.line[at], '=') + 1;
        trimmed(value, strlen(value), buf, size);
    } else {
        buf[0] = 0;
        strncat(buf, def ? def : "", size - 1);
    }
    free_lines(&l);
    return (int)strlen(buf);
}

int GetCurrentProcess(void)
{
    return -1;
}

int SetProcessWorkingSetSize(intptr_t process, size_t minimum, size_t maximum)
{
    (void)process; (void)minimum; (void)maximum;
    malloc_trim(0);
    return 1;
}
