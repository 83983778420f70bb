/*
 * Stand-in for PkgWrap.dll, the package reader and writer that
 * RepackageAppv.UnPack and RepackageAppv.Pack call; loaded by Mono as
 * libPkgWrap.so. Built over libzip, with SHA-256 and base64 from OpenSSL.
 *
 * Reader: each part of the .appv is extracted to base\name, name being the
 * decoded part name with '\' separators ('\' turned into '/' on disk, parent
 * folders created). AppxManifest.xml is left out of the count and handed over
 * only by GetAppxManifestFile.
 * Writer: each file comes with its decoded '\' name and content type; the zip
 * part name is built from it ('/' separators, percent-encoding). SaveWithManifest
 * adds AppxManifest.xml, then writes AppxBlockMap.xml (SHA-256 of each 64 KiB
 * block) and [Content_Types].xml. Compression follows the OPC scale
 * (-1 none, 0 normal, 1 maximum, 2 fast, 3 super fast; 4, APPX's super fast, too).
 */
#include <zip.h>
#include <openssl/evp.h>
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define MANIFEST "AppxManifest.xml"
#define BLOCKMAP "AppxBlockMap.xml"
#define CONTENTTYPES "[Content_Types].xml"
#define BLOCK_SIZE 65536
#define LOG_MAX 1024 /* log buffers without a length are StringBuilder(64000) */
#define E_FAIL ((int64_t)(int32_t)0x80004005)
#define E_NOTFOUND ((int64_t)(int32_t)0x80070002)

typedef uint16_t wchar16;

typedef struct reader {
    zip_t *za;
    char *base;
    zip_int64_t *parts; /* every part but the manifest and folders */
    int count, next, longest;
    zip_int64_t manifest;
    char *contenttypes; /* text of [Content_Types].xml, if any */
} reader;

typedef struct entry {
    char *name; /* decoded, '\' separated */
    char *part; /* zip part name */
    char *ctype;
    uint64_t size;
    size_t nblocks;
    char (*hashes)[45];
} entry;

typedef struct writer {
    zip_t *za;
    zip_int32_t method;
    zip_uint32_t level;
    entry *files;
    size_t count, cap;
} writer;

/* A Windows path as a local one: '\' becomes '/'. */
static char *local_path(const char *path)
{
    char *p = strdup(path ? path : "");
    for (char *q = p; *q; q++)
        if (*q == '\\')
            *q = '/';
    return p;
}

static void make_parents(const char *path)
{
    char *p = strdup(path);
    for (char *q = strchr(p + 1, '/'); q; q = strchr(q + 1, '/')) {
        *q = 0;
        mkdir(p, 0777);
        *q = '/';
    }
    free(p);
}

static void put_log(char *log, size_t max, const char *text)
{
    if (log && max > 0)
        snprintf(log, max, "%s", text);
}

/* UTF-8 to UTF-16 into out, at most max units with the NUL. */
static void put_wide(wchar16 *out, int64_t max, const char *s)
{
    int64_t o = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (out == NULL || max <= 0)
        return;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- > 0 && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (o + 2 >= max)
                break;
            out[o++] = (wchar16)(0xD800 + ((c - 0x10000) >> 10));
            out[o++] = (wchar16)(0xDC00 + ((c - 0x10000) & 0x3FF));
        } else {
            if (o + 1 >= max)
                break;
            out[o++] = (wchar16)c;
        }
    }
    out[o] = 0;
}

/* Part name to package name: %XX decoded, '/' turned into '\'. */
static char *decode_part(const char *part)
{
    char *r = malloc(strlen(part) + 1), *o = r;
    for (const char *p = part; *p; p++) {
        if (*p == '%' && isxdigit((unsigned char)p[1]) && isxdigit((unsigned char)p[2])) {
            char hex[3] = {p[1], p[2], 0};
            *o++ = (char)strtol(hex, NULL, 16);
            p += 2;
        } else {
            *o++ = *p == '/' ? '\\' : *p;
        }
    }
    *o = 0;
    return r;
}

/* Package name to part name: '\' turned into '/', all but OPC's unreserved
 * characters percent-encoded. */
static char *encode_part(const char *name)
{
    char *r = malloc(strlen(name) * 3 + 1), *o = r;
    for (const unsigned char *p = (const unsigned char *)name; *p; p++) {
        if (*p == '\\' || *p == '/')
            *o++ = '/';
        else if (isalnum(*p) || strchr("-._~!$&'()*+,;=:@", *p))
            *o++ = (char)*p;
        else
            o += sprintf(o, "%%%02X", *p);
    }
    *o = 0;
    return r;
}

/* Value of attribute attr in the element starting at elem. */
static char *attribute(const char *elem, const char *attr)
{
    const char *end = strchr(elem, '>');
    char pattern[64];
    snprintf(pattern, sizeof pattern, " %s=\"", attr);
    const char *a = strstr(elem, pattern);
    if (a == NULL || (end && a > end))
        return NULL;
    a += strlen(pattern);
    const char *q = strchr(a, '"');
    return q ? strndup(a, (size_t)(q - a)) : NULL;
}

/* Content type of a part from [Content_Types].xml: its Override, else the
 * Default for its extension. */
static char *content_type(reader *r, const char *part)
{
    if (r->contenttypes == NULL)
        return strdup("");
    for (const char *e = strstr(r->contenttypes, "<Override"); e; e = strstr(e + 1, "<Override")) {
        char *name = attribute(e, "PartName");
        int match = name && strcasecmp(name + (name[0] == '/'), part) == 0;
        free(name);
        if (match)
            return attribute(e, "ContentType");
    }
    const char *slash = strrchr(part, '/'), *dot = strrchr(part, '.');
    if (dot && (slash == NULL || dot > slash)) {
        for (const char *e = strstr(r->contenttypes, "<Default"); e; e = strstr(e + 1, "<Default")) {
            char *ext = attribute(e, "Extension");
            int match = ext && strcasecmp(ext, dot + 1) == 0;
            free(ext);
            if (match)
                return attribute(e, "ContentType");
        }
    }
    return strdup("");
}

static int extract(reader *r, zip_int64_t index, const char *name, char *msg, size_t msgmax)
{
    size_t len = strlen(r->base) + strlen(name) + 2;
    char *winpath = malloc(len);
    snprintf(winpath, len, "%s\\%s", r->base, name);
    char *path = local_path(winpath);
    free(winpath);
    make_parents(path);

    int ok = 0;
    zip_file_t *zf = zip_fopen_index(r->za, (zip_uint64_t)index, 0);
    FILE *out = zf ? fopen(path, "wb") : NULL;
    if (out) {
        char buf[BLOCK_SIZE];
        zip_int64_t n;
        ok = 1;
        while ((n = zip_fread(zf, buf, sizeof buf)) > 0)
            if (fwrite(buf, 1, (size_t)n, out) != (size_t)n)
                ok = 0;
        if (n < 0 || fclose(out) != 0)
            ok = 0;
    }
    if (zf)
        zip_fclose(zf);
    snprintf(msg, msgmax, ok ? "\n\tExtracted %s" : "\n\tERROR: cannot extract %s", path);
    free(path);
    return ok;
}

void *CreateUnPackageClass(const char *appv, const char *base, char *log)
{
    int error = 0;
    char *path = local_path(appv);
    zip_t *za = zip_open(path, ZIP_RDONLY, &error);
    if (za == NULL) {
        char msg[LOG_MAX];
        zip_error_t ze;
        zip_error_init_with_code(&ze, error);
        snprintf(msg, sizeof msg, "\n\tERROR: cannot open %s: %s", path, zip_error_strerror(&ze));
        zip_error_fini(&ze);
        put_log(log, LOG_MAX, msg);
        free(path);
        return NULL;
    }
    free(path);

    reader *r = calloc(1, sizeof *r);
    zip_int64_t n = zip_get_num_entries(za, 0);
    r->za = za;
    r->base = strdup(base);
    r->parts = calloc((size_t)n + 1, sizeof *r->parts);
    r->manifest = -1;
    for (zip_int64_t i = 0; i < n; i++) {
        const char *part = zip_get_name(za, (zip_uint64_t)i, 0);
        if (part == NULL || part[0] == 0 || part[strlen(part) - 1] == '/')
            continue;
        if (strcmp(part, MANIFEST) == 0) {
            r->manifest = i;
            continue;
        }
        if (strcmp(part, CONTENTTYPES) == 0) {
            zip_stat_t st;
            zip_file_t *zf = zip_fopen_index(za, (zip_uint64_t)i, 0);
            if (zf && zip_stat_index(za, (zip_uint64_t)i, 0, &st) == 0) {
                r->contenttypes = calloc(st.size + 1, 1);
                zip_fread(zf, r->contenttypes, st.size);
            }
            if (zf)
                zip_fclose(zf);
        }
        char *name = decode_part(part);
        if ((int)strlen(name) > r->longest)
            r->longest = (int)strlen(name);
        free(name);
        r->parts[r->count++] = i;
    }
    char msg[LOG_MAX];
    snprintf(msg, sizeof msg, "\n\tOpened package, %d parts", r->count);
    put_log(log, LOG_MAX, msg);
    return r;
}

int32_t GetFileCount(void *handle)
{
    reader *r = handle;
    return r ? r->count : 0;
}

int32_t GetLongestPath(void *handle)
{
    reader *r = handle;
    return r ? r->longest : 0;
}

int64_t ProcessReadNextIngredientW(void *handle, wchar16 *name, int64_t maxname, wchar16 *ctype,
                                   int64_t maxctype, uint64_t *size, wchar16 *log, int64_t maxlog)
{
    reader *r = handle;
    put_wide(name, maxname, "");
    put_wide(ctype, maxctype, "");
    put_wide(log, maxlog, "");
    if (r == NULL || r->next >= r->count) {
        put_wide(log, maxlog, "\n\tERROR: no more parts");
        return E_FAIL;
    }
    zip_int64_t index = r->parts[r->next++];
    const char *part = zip_get_name(r->za, (zip_uint64_t)index, 0);
    char *decoded = decode_part(part);
    zip_stat_t st;
    char msg[LOG_MAX];
    int ok = zip_stat_index(r->za, (zip_uint64_t)index, 0, &st) == 0 && extract(r, index, decoded, msg, sizeof msg);
    put_wide(log, maxlog, msg);
    if (ok && (int64_t)strlen(decoded) < maxname) {
        char *type = content_type(r, part);
        put_wide(name, maxname, decoded);
        put_wide(ctype, maxctype, type ? type : "");
        free(type);
        if (size)
            *size = st.size;
    }
    free(decoded);
    return ok ? 0 : E_FAIL;
}

int32_t GetAppxManifestFile(void *handle, char *name, int64_t maxname, char *log, int64_t maxlog)
{
    reader *r = handle;
    char msg[LOG_MAX];
    put_log(name, (size_t)maxname, "");
    if (r == NULL || r->manifest < 0) {
        put_log(log, (size_t)maxlog, "\n\tERROR: no " MANIFEST " in package");
        return 0;
    }
    int ok = extract(r, r->manifest, MANIFEST, msg, sizeof msg);
    put_log(log, (size_t)maxlog, msg);
    if (ok)
        put_log(name, (size_t)maxname, MANIFEST);
    return ok;
}

void CloseReader(void *handle)
{
    reader *r = handle;
    if (r == NULL)
        return;
    zip_discard(r->za);
    free(r->base);
    free(r->parts);
    free(r->contenttypes);
    free(r);
}

void *CreatePackageClass(const char *appv, int32_t compression, char *log)
{
    char msg[LOG_MAX];
    char *path = local_path(appv);
    int error = 0;
    make_parents(path);
    zip_t *za = zip_open(path, ZIP_CREATE | ZIP_TRUNCATE, &error);
    snprintf(msg, sizeof msg, za ? "\n\tWriting %s" : "\n\tERROR: cannot create %s", path);
    put_log(log, LOG_MAX, msg);
    free(path);
    if (za == NULL)
        return NULL;
    writer *w = calloc(1, sizeof *w);
    w->za = za;
    w->method = compression < 0 ? ZIP_CM_STORE : ZIP_CM_DEFLATE;
    w->level = compression == 1 ? 9 : compression == 2 ? 3 : compression >= 3 ? 1 : 0;
    return w;
}

/* Adds a file (from local, a Windows path) as the part for name, with the
 * SHA-256 of each of its blocks kept for the block map. */
static int64_t add_file(writer *w, const char *local, const char *name, const char *ctype, char *msg, size_t msgmax)
{
    char *path = local_path(local);
    FILE *in = fopen(path, "rb");
    if (in == NULL) {
        snprintf(msg, msgmax, "\n\tERROR: cannot read %s", path);
        free(path);
        return E_NOTFOUND;
    }
    entry e = {0};
    unsigned char *buf = malloc(BLOCK_SIZE);
    size_t n;
    while ((n = fread(buf, 1, BLOCK_SIZE, in)) > 0) {
        unsigned char digest[32];
        EVP_Digest(buf, n, digest, NULL, EVP_sha256(), NULL);
        e.hashes = realloc(e.hashes, (e.nblocks + 1) * sizeof *e.hashes);
        EVP_EncodeBlock((unsigned char *)e.hashes[e.nblocks++], digest, sizeof digest);
        e.size += n;
    }
    free(buf);
    fclose(in);

    e.name = strdup(name);
    e.part = encode_part(name);
    e.ctype = strdup(ctype);
    zip_source_t *src = zip_source_file(w->za, path, 0, -1);
    zip_int64_t index = src ? zip_file_add(w->za, e.part, src, ZIP_FL_OVERWRITE | ZIP_FL_ENC_UTF_8) : -1;
    if (index < 0) {
        if (src)
            zip_source_free(src);
        snprintf(msg, msgmax, "\n\tERROR: cannot add %s: %s", e.part, zip_strerror(w->za));
        free(path);
        free(e.name);
        free(e.part);
        free(e.ctype);
        free(e.hashes);
        return E_FAIL;
    }
    zip_set_file_compression(w->za, (zip_uint64_t)index, w->method, w->level);
    snprintf(msg, msgmax, "\n\tAdded %s", e.part);
    free(path);

    size_t i = 0;
    while (i < w->count && strcmp(w->files[i].part, e.part) != 0)
        i++;
    if (i == w->count) {
        if (w->count == w->cap) {
            w->cap = w->cap ? w->cap * 2 : 64;
            w->files = realloc(w->files, w->cap * sizeof *w->files);
        }
        w->count++;
    } else {
        free(w->files[i].name);
        free(w->files[i].part);
        free(w->files[i].ctype);
        free(w->files[i].hashes);
    }
    w->files[i] = e;
    return 0;
}

int64_t ProcessWriteIngredient(void *handle, const char *local, const char *name, const char *ctype, char *log)
{
    writer *w = handle;
    char msg[LOG_MAX];
    if (w == NULL) {
        put_log(log, LOG_MAX, "\n\tERROR: no package");
        return E_FAIL;
    }
    int64_t r = add_file(w, local, name, ctype ? ctype : "", msg, sizeof msg);
    put_log(log, LOG_MAX, msg);
    return r;
}

/* Appends text to a growing buffer, XML-escaped when escape is set. */
static void append(char **buf, size_t *len, size_t *cap, const char *text, int escape)
{
    for (const char *p = text; *p; p++) {
        const char *s = NULL;
        if (escape)
            s = *p == '&' ? "&amp;" : *p == '<' ? "&lt;" : *p == '>' ? "&gt;" : *p == '"' ? "&quot;" : NULL;
        size_t n = s ? strlen(s) : 1;
        if (*len + n + 1 > *cap) {
            *cap = (*cap + n) * 2;
            *buf = realloc(*buf, *cap);
        }
        memcpy(*buf + *len, s ? s : p, n);
        *len += n;
    }
    (*buf)[*len] = 0;
}

static int add_buffer(writer *w, const char *part, char *text, size_t len)
{
    zip_source_t *src = zip_source_buffer(w->za, text, len, 1);
    zip_int64_t index = src ? zip_file_add(w->za, part, src, ZIP_FL_OVERWRITE | ZIP_FL_ENC_UTF_8) : -1;
    if (index < 0) {
        if (src)
            zip_source_free(src);
        else
            free(text);
        return 0;
    }
    zip_set_file_compression(w->za, (zip_uint64_t)index, w->method, w->level);
    return 1;
}

static const char *extension(const char *part)
{
    const char *slash = strrchr(part, '/'), *dot = strrchr(part, '.');
    return dot && (slash == NULL || dot > slash) && dot[1] ? dot + 1 : NULL;
}

/* The first file, the manifest aside, with extension ext (w->count if none). */
static size_t first_with(writer *w, const char *ext)
{
    size_t j = 0;
    while (j < w->count && (strcmp(w->files[j].part, MANIFEST) == 0 || extension(w->files[j].part) == NULL
                            || strcasecmp(extension(w->files[j].part), ext) != 0))
        j++;
    return j;
}

void SaveWithManifest(void *handle, const char *manifest, char *log)
{
    writer *w = handle;
    char msg[LOG_MAX], num[64];
    if (w == NULL) {
        put_log(log, LOG_MAX, "\n\tERROR: no package");
        return;
    }
    if (add_file(w, manifest, MANIFEST, "application/vnd.ms-appx.manifest+xml", msg, sizeof msg) < 0) {
        put_log(log, LOG_MAX, msg);
        return;
    }

    /* AppxBlockMap.xml: every file with the hash of each 64 KiB block. The local
     * file header of each part is 30 bytes plus its name (no extra fields). */
    char *map = NULL;
    size_t len = 0, cap = 0;
    append(&map, &len, &cap, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n"
           "<BlockMap xmlns=\"http://schemas.microsoft.com/appx/2010/blockmap\" "
           "HashMethod=\"http://www.w3.org/2001/04/xmlenc#sha256\">", 0);
    for (size_t i = 0; i < w->count; i++) {
        entry *e = &w->files[i];
        append(&map, &len, &cap, "<File Name=\"", 0);
        append(&map, &len, &cap, e->name, 1);
        snprintf(num, sizeof num, "\" Size=\"%llu\" LfhSize=\"%zu\">", (unsigned long long)e->size, 30 + strlen(e->part));
        append(&map, &len, &cap, num, 0);
        for (size_t b = 0; b < e->nblocks; b++) {
            append(&map, &len, &cap, "<Block Hash=\"", 0);
            append(&map, &len, &cap, e->hashes[b], 0);
            append(&map, &len, &cap, "\"/>", 0);
        }
        append(&map, &len, &cap, "</File>", 0);
    }
    append(&map, &len, &cap, "</BlockMap>", 0);
    int ok = add_buffer(w, BLOCKMAP, map, len);

    /* [Content_Types].xml: a Default for each extension (the first type met for
     * it), an Override for each part that does not fit its Default. */
    char *types = NULL;
    len = cap = 0;
    append(&types, &len, &cap, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n"
           "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">", 0);
    for (size_t i = 0; i < w->count; i++) {
        const char *ext = extension(w->files[i].part);
        if (ext && first_with(w, ext) == i) {
            append(&types, &len, &cap, "<Default Extension=\"", 0);
            append(&types, &len, &cap, ext, 1);
            append(&types, &len, &cap, "\" ContentType=\"", 0);
            append(&types, &len, &cap, w->files[i].ctype, 1);
            append(&types, &len, &cap, "\"/>", 0);
        }
    }
    for (size_t i = 0; i < w->count; i++) {
        const char *ext = extension(w->files[i].part);
        size_t j = ext ? first_with(w, ext) : w->count;
        if (j == w->count || strcmp(w->files[j].ctype, w->files[i].ctype) != 0) {
            append(&types, &len, &cap, "<Override PartName=\"/", 0);
            append(&types, &len, &cap, w->files[i].part, 1);
            append(&types, &len, &cap, "\" ContentType=\"", 0);
            append(&types, &len, &cap, w->files[i].ctype, 1);
            append(&types, &len, &cap, "\"/>", 0);
        }
    }
    append(&types, &len, &cap, "<Override PartName=\"/" BLOCKMAP "\" ContentType=\"application/vnd.ms-appx.blockmap+xml\"/>"
           "</Types>", 0);
    ok = add_buffer(w, CONTENTTYPES, types, len) && ok;

    snprintf(msg, sizeof msg, ok ? "\n\tAdded " MANIFEST ", " BLOCKMAP ", " CONTENTTYPES " (%zu files)"
                                 : "\n\tERROR: cannot add " BLOCKMAP " or " CONTENTTYPES " (%zu files)", w->count);
    put_log(log, LOG_MAX, msg);
}

void CloseWriter(void *handle)
{
    writer *w = handle;
    if (w == NULL)
        return;
    if (zip_close(w->za) != 0)
        zip_discard(w->za);
    for (size_t i = 0; i < w->count; i++) {
        free(w->files[i].name);
        free(w->files[i].part);
        free(w->files[i].ctype);
        free(w->files[i].hashes);
    }
    free(w->files);
    free(w);
}
