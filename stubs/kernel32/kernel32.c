/*
 * Stand-in for kernel32.dll's GetShortPathName, the only kernel32 function the
 * library calls (StaticClass.cs, FileSystemMetaData.cs); loaded by Mono as
 * libkernel32.so (and libKernel32.so). CharSet.Auto strings are UTF-8 here.
 * Each component of an existing path is given its 8.3 form, the separators
 * ('\' or '/') kept as they are: a name that is already 8.3 stays as it is,
 * another becomes its first six valid characters, upper-cased, with ~N and the
 * first three of its extension; N counts the names of the same folder that
 * share that form, in sorted order.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2

static int valid83char(unsigned char c)
{
    return isalnum(c) || c >= 0x80 || strchr("$%'-_@~`!(){}^#&", c);
}

static int is83(const char *name)
{
    const char *dot = strchr(name, '.');
    size_t base = dot ? (size_t)(dot - name) : strlen(name);
    if (base == 0 || base > 8 || (dot && (strchr(dot + 1, '.') || strlen(dot + 1) > 3)))
        return 0;
    for (const char *p = name; *p; p++)
        if (p != dot && !valid83char((unsigned char)*p))
            return 0;
    return 1;
}

/* The 8.3 stem: up to six characters of the name and up to three of the
 * extension, upper-cased; invalid characters become '_', spaces and dots go. */
static void stem83(const char *name, char *base, char *ext)
{
    const char *dot = strrchr(name, '.');
    if (dot == name)
        dot = NULL;
    size_t b = 0, e = 0;
    for (const char *p = name; *p && (!dot || p < dot) && b < 6; p++)
        if (*p != ' ' && *p != '.')
            base[b++] = valid83char((unsigned char)*p) ? (char)toupper((unsigned char)*p) : '_';
    for (const char *p = dot ? dot + 1 : ""; *p && e < 3; p++)
        if (*p != ' ' && *p != '.')
            ext[e++] = valid83char((unsigned char)*p) ? (char)toupper((unsigned char)*p) : '_';
    base[b] = 0;
    ext[e] = 0;
}

static int by_name(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

/* 8.3 form of name, which sits in folder dir; written to out. */
static void short_name(const char *dir, const char *name, char *out, size_t max)
{
    if (is83(name) || strcmp(name, ".") == 0 || strcmp(name, "..") == 0) {
        snprintf(out, max, "%s", name);
        return;
    }
    char base[8], ext[4], b2[8], e2[4];
    stem83(name, base, ext);

    /* Number: place of name among the folder's long names with the same stem. */
    int n = 1;
    DIR *d = opendir(dir[0] ? dir : ".");
    if (d) {
        char **same = NULL;
        size_t count = 0;
        struct dirent *de;
        while ((de = readdir(d)) != NULL) {
            if (is83(de->d_name) || strcmp(de->d_name, ".") == 0 || strcmp(de->d_name, "..") == 0)
                continue;
            stem83(de->d_name, b2, e2);
            if (strcmp(b2, base) == 0 && strcmp(e2, ext) == 0) {
                same = realloc(same, (count + 1) * sizeof *same);
                same[count++] = strdup(de->d_name);
            }
        }
        closedir(d);
        qsort(same, count, sizeof *same, by_name);
        for (size_t i = 0; i < count; i++) {
            if (strcmp(same[i], name) == 0)
                n = (int)i + 1;
            free(same[i]);
        }
        free(same);
    }
    char tilde[16];
    int t = snprintf(tilde, sizeof tilde, "~%d", n);
    if (strlen(base) + (size_t)t > 8)
        base[8 - t] = 0;
    snprintf(out, max, "%s%s%s%s", base, tilde, ext[0] ? "." : "", ext);
}

uint32_t GetShortPathName(const char *longpath, char *shortpath, uint32_t max)
{
    size_t len = strlen(longpath);
    char *local = strdup(longpath);
    for (char *q = local; *q; q++)
        if (*q == '\\')
            *q = '/';
    struct stat st;
    if (stat(local, &st) != 0) {
        free(local);
        return 0;
    }

    char *result = malloc(len * 2 + 16);
    size_t o = 0, start = 0;
    for (size_t i = 0; i <= len; i++) {
        if (i < len && longpath[i] != '\\' && longpath[i] != '/')
            continue;
        if (i > start) {
            char component[1024], dir[4096], shortened[1024];
            snprintf(component, sizeof component, "%.*s", (int)(i - start), longpath + start);
            snprintf(dir, sizeof dir, "%.*s", (int)start, local);
            short_name(dir, component, shortened, sizeof shortened);
            result = realloc(result, o + strlen(shortened) + len + 16);
            o += (size_t)sprintf(result + o, "%s", shortened);
        }
        if (i < len)
            result[o++] = longpath[i];
        start = i + 1;
    }
    result[o] = 0;
    free(local);

    uint32_t needed = (uint32_t)o;
    if (shortpath == NULL || needed + 1 > max) {
        free(result);
        return needed + 1;
    }
    memcpy(shortpath, result, o + 1);
    free(result);
    return needed;
}
