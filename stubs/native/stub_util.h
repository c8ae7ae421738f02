/*
 * stub_util.h - helpers shared by the native stand-ins in stubs/native (not part of the product).
 *
 * The managed code passes strings as UTF-16 (UnmanagedType.LPWStr, 2-byte units on every platform
 * under Mono) while Linux wchar_t is 4 bytes, so these helpers work on uint16_t units. Paths built
 * on the managed side may use Windows backslashes; native code does not get MONO_IOMAP's help, so
 * paths are turned into forward-slash form before they reach the file system.
 */
#ifndef STUB_UTIL_H
#define STUB_UTIL_H

#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/types.h>

#define STUB_EXPORT __attribute__((visibility("default")))

typedef uint16_t wchar16;

static inline size_t u16len(const wchar16 *s)
{
    size_t n = 0;
    if (s)
        while (s[n])
            n++;
    return n;
}

/* UTF-16 (n units, or up to the terminator when n < 0) to a new UTF-8 string. */
static inline char *u16_to_utf8n(const wchar16 *s, long n)
{
    if (!s)
        return NULL;
    size_t len = n < 0 ? u16len(s) : (size_t)n;
    char *out = malloc(len * 3 + 1);
    size_t o = 0;
    if (!out)
        return NULL;
    for (size_t i = 0; i < len; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < len && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

static inline char *u16_to_utf8(const wchar16 *s)
{
    return u16_to_utf8n(s, -1);
}

/* UTF-8 to UTF-16 units in out (capacity cap units, 0 = only count). Returns units needed, without
 * the terminator; the output is terminated and cut to fit when cap is too small. */
static inline size_t utf8_to_u16(const char *s, wchar16 *out, size_t cap)
{
    size_t o = 0;
    const unsigned char *p = (const unsigned char *)(s ? s : "");
    while (*p) {
        uint32_t c = *p++;
        if (c >= 0xF0 && p[0] && p[1] && p[2]) {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0 && p[0] && p[1]) {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0 && p[0]) {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (c >= 0x10000) {
            c -= 0x10000;
            if (out && o + 1 < cap)
                out[o] = (wchar16)(0xD800 + (c >> 10));
            o++;
            c = 0xDC00 + (c & 0x3FF);
        }
        if (out && o + 1 < cap)
            out[o] = (wchar16)c;
        o++;
    }
    if (out && cap > 0)
        out[o < cap ? o : cap - 1] = 0;
    return o;
}

/* New UTF-8 path from a managed one: backslashes become slashes. */
static inline char *path_from_u16(const wchar16 *s)
{
    char *p = u16_to_utf8(s);
    if (p)
        for (char *q = p; *q; q++)
            if (*q == '\\')
                *q = '/';
    return p;
}

static inline void path_fix(char *p)
{
    if (p)
        for (; *p; p++)
            if (*p == '\\')
                *p = '/';
}

static inline int mkdirs(const char *path)
{
    char tmp[4096];
    size_t len = strlen(path);
    if (len == 0 || len >= sizeof tmp)
        return -1;
    memcpy(tmp, path, len + 1);
    for (char *q = tmp + 1; *q; q++) {
        if (*q == '/') {
            *q = 0;
            if (mkdir(tmp, 0755) != 0 && errno != EEXIST)
                return -1;
            *q = '/';
        }
    }
    if (mkdir(tmp, 0755) != 0 && errno != EEXIST)
        return -1;
    return 0;
}

static inline char *str_dup(const char *s)
{
    if (!s)
        return NULL;
    size_t n = strlen(s) + 1;
    char *d = malloc(n);
    if (d)
        memcpy(d, s, n);
    return d;
}

static inline void *mem_dup(const void *s, size_t n)
{
    if (!s || n == 0)
        return NULL;
    void *d = malloc(n);
    if (d)
        memcpy(d, s, n);
    return d;
}

/* Whole file into a new buffer; NULL when it cannot be read. */
static inline uint8_t *read_file(const char *path, size_t *size)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return NULL;
    if (fseek(f, 0, SEEK_END) != 0) {
        fclose(f);
        return NULL;
    }
    long len = ftell(f);
    if (len < 0) {
        fclose(f);
        return NULL;
    }
    rewind(f);
    uint8_t *buf = malloc((size_t)len + 1);
    if (!buf) {
        fclose(f);
        return NULL;
    }
    size_t got = fread(buf, 1, (size_t)len, f);
    fclose(f);
    if (got != (size_t)len) {
        free(buf);
        return NULL;
    }
    buf[len] = 0;
    *size = (size_t)len;
    return buf;
}

/* Growable byte buffer. */
typedef struct {
    uint8_t *data;
    size_t len, cap;
} bytebuf;

static inline int bb_put(bytebuf *b, const void *p, size_t n)
{
    if (b->len + n > b->cap) {
        size_t nc = b->cap ? b->cap * 2 : 256;
        while (nc < b->len + n)
            nc *= 2;
        uint8_t *nd = realloc(b->data, nc);
        if (!nd)
            return -1;
        b->data = nd;
        b->cap = nc;
    }
    if (n)
        memcpy(b->data + b->len, p, n);
    b->len += n;
    return 0;
}

static inline int bb_i32(bytebuf *b, int32_t v)
{
    return bb_put(b, &v, 4);
}

#endif
