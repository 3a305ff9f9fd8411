/* Stands in for the INI-file calls of Windows' kernel32.dll (GetPrivateProfileStringA,
 * WritePrivateProfileStringA), which Mono on Linux lacks. 015_DrasaRex's IniFile calls them through
 * P/Invoke; its DrasaRex.exe.config maps "kernel32.dll" to this library (libkernel32ini.so).
 * Windows' rules for the cases the callers use: section and key names match without regard to
 * case, blanks around keys and values are dropped, a value in matching quotes loses them, a missing
 * key gives the default; writing replaces the key's line, or adds the key at the end of its
 * section, or adds the section at the end of the file (made if missing); "\\" in the file name
 * separates folders, as on Windows. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (*s && isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Opens the file, "\\" read as "/". */
static FILE *open_file(const char *path, const char *mode)
{
    char name[4096], *c;
    strncpy(name, path, sizeof name - 1);
    name[sizeof name - 1] = 0;
    for (c = name; *c; c++)
        if (*c == '\\') *c = '/';
    return fopen(name, mode);
}

/* Reads the whole file into lines; returns the count (0 when missing). */
static int read_lines(const char *path, char ***lines)
{
    FILE *f = open_file(path, "rb");
    char buf[4096];
    int n = 0, cap = 16;
    *lines = malloc(cap * sizeof(char *));
    if (!f) return 0;
    while (fgets(buf, sizeof buf, f)) {
        size_t len = strlen(buf);
        while (len > 0 && (buf[len - 1] == '\n' || buf[len - 1] == '\r')) buf[--len] = 0;
        if (n == cap) *lines = realloc(*lines, (cap *= 2) * sizeof(char *));
        (*lines)[n++] = strdup(buf);
    }
    fclose(f);
    return n;
}

static void free_lines(char **lines, int n)
{
    int i;
    for (i = 0; i < n; i++) free(lines[i]);
    free(lines);
}

/* Whether the line is "[section]" for this section. */
static int is_section(const char *line, const char *section, int *any)
{
    char tmp[4096], *t, *e;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    t = trim(tmp);
    *any = 0;
    if (*t != '[' || !(e = strchr(t, ']'))) return 0;
    *any = 1;
    *e = 0;
    return strcasecmp(trim(t + 1), section) == 0;
}

/* When the line is "key=value" for this key, gives the value (in a copy kept in out). */
static int is_key(const char *line, const char *key, char *out, size_t outlen)
{
    char tmp[4096], *eq, *v;
    size_t len;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    if (!(eq = strchr(tmp, '='))) return 0;
    *eq = 0;
    if (strcasecmp(trim(tmp), key) != 0) return 0;
    v = trim(eq + 1);
    len = strlen(v);
    if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) {
        v[len - 1] = 0;
        v++;
    }
    strncpy(out, v, outlen - 1);
    out[outlen - 1] = 0;
    return 1;
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char **lines, value[4096];
    int n = read_lines(path, &lines), i, in = 0, any, s, found = 0;
    const char *src = def ? def : "";
    for (i = 0; i < n && !found; i++) {
        s = is_section(lines[i], section, &any);
        if (any) { in = s; continue; }
        if (in && is_key(lines[i], key, value, sizeof value)) found = 1;
    }
    free_lines(lines, n);
    if (found) src = value;
    if (size <= 0) return 0;
    strncpy(ret, src, size - 1);
    ret[size - 1] = 0;
    return (int)strlen(ret);
}

int WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *path)
{
    char **lines, tmp[4096];
    int n = read_lines(path, &lines), i, in = 0, any, s, sec = -1, last = -1, at = -1;
    FILE *f;
    for (i = 0; i < n; i++) {
        s = is_section(lines[i], section, &any);
        if (any) { in = s; if (s && sec < 0) sec = last = i; continue; }
        if (in) {
            if (*trim(strcpy(tmp, lines[i]))) last = i;
            if (at < 0 && is_key(lines[i], key, tmp, sizeof tmp)) at = i;
        }
    }
    if (!(f = open_file(path, "wb"))) { free_lines(lines, n); return 0; }
    for (i = 0; i < n; i++) {
        if (i == at) { fprintf(f, "%s=%s\r\n", key, value); continue; }
        fprintf(f, "%s\r\n", lines[i]);
        if (at < 0 && i == last) fprintf(f, "%s=%s\r\n", key, value);
    }
    if (sec < 0) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    fclose(f);
    free_lines(lines, n);
    return 1;
}
