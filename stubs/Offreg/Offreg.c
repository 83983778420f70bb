/*
 * Stand-in for Windows' Offreg.dll (offline registry hives), loaded by Mono as
 * libOffreg.so for the DllImports in VReg.cs. Built over libhivex, which reads
 * and writes real regf hives. Only the functions VRegClass calls are here.
 * Strings are UTF-16 (CharSet.Unicode); key paths are '\'-separated, relative
 * to the handle and looked up case-insensitively; file paths have '\' turned
 * into '/'. A 0 or closed handle gives ERROR_INVALID_HANDLE.
 */
#include <hivex.h>
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_WRITE_FAULT 29
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_BADDB 1009
#define REG_CREATED_NEW_KEY 1
#define REG_OPENED_EXISTING_KEY 2

#define HIVE_MAGIC 0x48495645u
#define KEY_MAGIC 0x4b455920u

typedef uint16_t wchar16;

/* A hive handle is also the key handle of the hive's root node. */
typedef struct orkey {
    uint32_t magic;
    hive_h *h;
    hive_node_h node;
} orkey;

static orkey *valid(void *p)
{
    orkey *k = p;
    if (k == NULL || (k->magic != HIVE_MAGIC && k->magic != KEY_MAGIC))
        return NULL;
    return k;
}

static size_t wlen(const wchar16 *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

/* UTF-16 to a malloc'd UTF-8 string. */
static char *to_utf8(const wchar16 *s)
{
    size_t n = s ? wlen(s) : 0, o = 0;
    char *r = malloc(n * 3 + 1);
    for (size_t i = 0; r && i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            r[o++] = (char)c;
        else if (c < 0x800) {
            r[o++] = (char)(0xC0 | (c >> 6));
            r[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            r[o++] = (char)(0xE0 | (c >> 12));
            r[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            r[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            r[o++] = (char)(0xF0 | (c >> 18));
            r[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            r[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            r[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    if (r)
        r[o] = 0;
    return r;
}

/* UTF-8 to UTF-16 in out (room for max units, NUL included when out is given);
 * returns the number of units without the NUL. */
static size_t to_utf16(const char *s, wchar16 *out, size_t max)
{
    size_t o = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- > 0 && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (out && o + 2 < max) {
                out[o] = (wchar16)(0xD800 + ((c - 0x10000) >> 10));
                out[o + 1] = (wchar16)(0xDC00 + ((c - 0x10000) & 0x3FF));
            }
            o += 2;
        } else {
            if (out && o + 1 < max)
                out[o] = (wchar16)c;
            o++;
        }
    }
    if (out && max > 0)
        out[o < max ? o : max - 1] = 0;
    return o;
}

/* Walks a '\'-separated path below node, case-insensitively; with create, missing
 * keys are added. Returns 0 when a key is missing. */
static hive_node_h walk(hive_h *h, hive_node_h node, const char *path, int create, int *created)
{
    char *copy = strdup(path), *save = NULL;
    for (char *part = strtok_r(copy, "\\", &save); part && node; part = strtok_r(NULL, "\\", &save)) {
        hive_node_h child = hivex_node_get_child(h, node, part);
        if (child == 0 && create) {
            child = hivex_node_add_child(h, node, part);
            if (child && created)
                *created = 1;
        }
        node = child;
    }
    free(copy);
    return node;
}

static orkey *new_key(hive_h *h, hive_node_h node, uint32_t magic)
{
    orkey *k = malloc(sizeof *k);
    if (k) {
        k->magic = magic;
        k->h = h;
        k->node = node;
    }
    return k;
}

/* A Windows path as a local one: '\' becomes '/'. */
static char *local_path(const wchar16 *file)
{
    char *p = to_utf8(file);
    for (char *q = p; q && *q; q++)
        if (*q == '\\')
            *q = '/';
    return p;
}

uint32_t OROpenHive(const wchar16 *file, void **out)
{
    *out = NULL;
    char *path = local_path(file);
    hive_h *h = hivex_open(path, HIVEX_OPEN_WRITE);
    free(path);
    if (h == NULL)
        return errno == ENOENT ? ERROR_FILE_NOT_FOUND : ERROR_BADDB;
    *out = new_key(h, hivex_root(h), HIVE_MAGIC);
    return ERROR_SUCCESS;
}

uint32_t ORCloseHive(void *hive)
{
    orkey *k = valid(hive);
    if (k == NULL || k->magic != HIVE_MAGIC)
        return ERROR_INVALID_HANDLE;
    hivex_close(k->h);
    k->magic = 0;
    free(k);
    return ERROR_SUCCESS;
}

uint32_t ORSaveHive(void *hive, const wchar16 *file, uint32_t major, uint32_t minor)
{
    orkey *k = valid(hive);
    if (k == NULL || k->magic != HIVE_MAGIC)
        return ERROR_INVALID_HANDLE;
    char *path = local_path(file);
    for (char *q = strchr(path + 1, '/'); q; q = strchr(q + 1, '/')) {
        *q = 0;
        mkdir(path, 0777);
        *q = '/';
    }
    int r = hivex_commit(k->h, path, 0);
    free(path);
    return r == 0 ? ERROR_SUCCESS : ERROR_WRITE_FAULT;
}

uint32_t OROpenKey(void *handle, const wchar16 *subkey, void **out)
{
    *out = NULL;
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    char *path = to_utf8(subkey);
    hive_node_h node = walk(k->h, k->node, path, 0, NULL);
    free(path);
    if (node == 0)
        return ERROR_FILE_NOT_FOUND;
    *out = new_key(k->h, node, KEY_MAGIC);
    return ERROR_SUCCESS;
}

uint32_t ORCreateKey(void *handle, const wchar16 *subkey, const wchar16 *cls, uint32_t options,
                     void *security, void **out, uint32_t *disposition)
{
    *out = NULL;
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    int created = 0;
    char *path = to_utf8(subkey);
    hive_node_h node = walk(k->h, k->node, path, 1, &created);
    free(path);
    if (node == 0)
        return ERROR_INVALID_PARAMETER;
    if (disposition)
        *disposition = created ? REG_CREATED_NEW_KEY : REG_OPENED_EXISTING_KEY;
    *out = new_key(k->h, node, KEY_MAGIC);
    return ERROR_SUCCESS;
}

uint32_t ORCloseKey(void *handle)
{
    orkey *k = valid(handle);
    if (k == NULL || k->magic != KEY_MAGIC)
        return ERROR_INVALID_HANDLE;
    k->magic = 0;
    free(k);
    return ERROR_SUCCESS;
}

uint32_t ORDeleteKey(void *handle, const wchar16 *subkey)
{
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    hive_node_h node = k->node;
    if (subkey) {
        char *path = to_utf8(subkey);
        node = walk(k->h, k->node, path, 0, NULL);
        free(path);
    }
    if (node == 0)
        return ERROR_FILE_NOT_FOUND;
    return hivex_node_delete_child(k->h, node) == 0 ? ERROR_SUCCESS : ERROR_INVALID_PARAMETER;
}

uint32_t OREnumKey(void *handle, uint32_t index, wchar16 *name, uint32_t *namelen,
                   wchar16 *cls, uint32_t *clslen, uint64_t *lastwrite)
{
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    hive_node_h *children = hivex_node_children(k->h, k->node);
    if (children == NULL)
        return ERROR_BADDB;
    size_t n = 0;
    while (children[n])
        n++;
    if (index >= n) {
        free(children);
        return ERROR_NO_MORE_ITEMS;
    }
    hive_node_h child = children[index];
    free(children);

    char *utf8 = hivex_node_name(k->h, child);
    size_t len = to_utf16(utf8, NULL, 0);
    uint32_t result = ERROR_SUCCESS;
    if (len + 1 > *namelen) {
        result = ERROR_MORE_DATA;
    } else {
        to_utf16(utf8, name, *namelen);
    }
    *namelen = (uint32_t)len;
    free(utf8);
    if (clslen) {
        if (cls && *clslen > 0)
            cls[0] = 0;
        *clslen = 0;
    }
    if (lastwrite) {
        int64_t t = hivex_node_timestamp(k->h, child);
        *lastwrite = t < 0 ? 0 : (uint64_t)t;
    }
    return result;
}

/* Without a data buffer (the size probe) or with one too small, the sizes are
 * given with ERROR_MORE_DATA: the name length then counts its NUL, so that a
 * buffer of that length takes the name on the next call. */
uint32_t OREnumValue(void *handle, uint32_t index, wchar16 *name, uint32_t *namelen,
                     uint32_t *type, uint8_t *data, uint32_t *datalen)
{
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    hive_value_h *values = hivex_node_values(k->h, k->node);
    if (values == NULL)
        return ERROR_BADDB;
    size_t n = 0;
    while (values[n])
        n++;
    if (index >= n) {
        free(values);
        return ERROR_NO_MORE_ITEMS;
    }
    hive_value_h v = values[index];
    free(values);

    hive_type t;
    size_t len;
    char *bytes = hivex_value_value(k->h, v, &t, &len);
    char *key = hivex_value_key(k->h, v);
    if (bytes == NULL || key == NULL) {
        free(bytes);
        free(key);
        return ERROR_BADDB;
    }
    size_t keylen = to_utf16(key, NULL, 0);
    uint32_t result = ERROR_SUCCESS;
    if (type)
        *type = (uint32_t)t;
    if (data == NULL || datalen == NULL || *datalen < len || keylen + 1 > *namelen) {
        result = ERROR_MORE_DATA;
        *namelen = (uint32_t)keylen + 1;
    } else {
        to_utf16(key, name, *namelen);
        *namelen = (uint32_t)keylen;
        memcpy(data, bytes, len);
    }
    if (datalen)
        *datalen = (uint32_t)len;
    free(bytes);
    free(key);
    return result;
}

uint32_t ORSetValue(void *handle, const wchar16 *valuename, uint32_t type, const uint8_t *data, uint32_t datalen)
{
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    hive_set_value v;
    v.key = to_utf8(valuename);
    v.t = (hive_type)type;
    v.len = data ? datalen : 0;
    v.value = (char *)data;
    int r = hivex_node_set_value(k->h, k->node, &v, 0);
    free(v.key);
    return r == 0 ? ERROR_SUCCESS : ERROR_INVALID_PARAMETER;
}

/* hivex replaces a key's values as a whole: all but the named one are set again. */
uint32_t ORDeleteValue(void *handle, const wchar16 *valuename)
{
    orkey *k = valid(handle);
    if (k == NULL)
        return ERROR_INVALID_HANDLE;
    hive_value_h *values = hivex_node_values(k->h, k->node);
    if (values == NULL)
        return ERROR_BADDB;
    char *target = to_utf8(valuename);
    size_t n = 0, kept = 0;
    while (values[n])
        n++;
    hive_set_value *set = calloc(n + 1, sizeof *set);
    int found = 0;
    for (size_t i = 0; set && i < n; i++) {
        char *key = hivex_value_key(k->h, values[i]);
        if (!found && key && strcasecmp(key, target) == 0) {
            found = 1;
            free(key);
            continue;
        }
        set[kept].key = key;
        set[kept].value = hivex_value_value(k->h, values[i], &set[kept].t, &set[kept].len);
        kept++;
    }
    uint32_t result = set == NULL ? ERROR_NOT_ENOUGH_MEMORY : !found ? ERROR_FILE_NOT_FOUND
                    : hivex_node_set_values(k->h, k->node, kept, set, 0) == 0 ? ERROR_SUCCESS : ERROR_INVALID_PARAMETER;
    for (size_t i = 0; set && i < kept; i++) {
        free(set[i].key);
        free(set[i].value);
    }
    free(set);
    free(target);
    free(values);
    return result;
}
