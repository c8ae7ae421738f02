/*
 * win32stub.c - stand-in for the Win32 entry points the program calls on a job's path, which do not
 * exist under Mono on Linux:
 *  - user32.dll SendMessage (MarkerLib.NET's MarkerLibPInvoke.cs, WM_PRINTCLIENT to a native window) and gdi32.dll
 *    CreatePen, SelectObject, GetStockObject, SetROP2, Rectangle, LineTo, DeleteObject (MarkerLib.NET's
 *    GDIPInvoke.cs, the rubber band drawn on a native device context): plain stand-ins, since there
 *    are no native windows or GDI device contexts here. They hand out and take back pen and stock
 *    object handles and keep the selected object and raster mode, and draw nothing.
 *  - kernel32.dll GetPrivateProfileString, GetPrivateProfileInt, GetPrivateProfileSection,
 *    WritePrivateProfileString, WritePrivateProfileSection (CalriNo.LECCommonLib's IniFile.cs): these read and write the
 *    INI file for real. IniFile declares them CharSet.Auto, which Mono marshals as UTF-8 on Linux;
 *    the section buffers are byte[] in UTF-16 as IniFile reads and writes them. A bare file name is
 *    taken relative to the working directory (there is no Windows directory here).
 */
#define _GNU_SOURCE
#include "stub_util.h"

#include <ctype.h>
#include <strings.h>

/* ================================ user32 / gdi32 ================================ */

STUB_EXPORT intptr_t SendMessage(void *hWnd, int32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;                    /* no window procedure to deliver to */
}

typedef struct {
    int32_t kind;                /* 1 pen, 2 stock object */
    int32_t style, width, color;
} GdiObject;

static GdiObject stockObjects[20];
static void *selectedObject;
static int32_t rasterMode = 13; /* R2_COPYPEN, the default mode of a device context */

STUB_EXPORT int32_t SetROP2(void *hdc, int32_t mode)
{
    (void)hdc;
    int32_t previous = rasterMode;
    rasterMode = mode;
    return previous;
}

STUB_EXPORT void *CreatePen(int32_t style, int32_t width, int32_t color)
{
    GdiObject *pen = calloc(1, sizeof *pen);
    if (pen) {
        pen->kind = 1;
        pen->style = style;
        pen->width = width;
        pen->color = color;
    }
    return pen;
}

static int is_stock(void *h)
{
    return (GdiObject *)h >= stockObjects && (GdiObject *)h < stockObjects + 20;
}

STUB_EXPORT int32_t DeleteObject(void *h)
{
    if (!h)
        return 0;
    if (h == selectedObject)
        return 0;                /* an object selected into a device context cannot be deleted */
    if (!is_stock(h))
        free(h);
    return 1;
}

STUB_EXPORT void *SelectObject(void *hdc, void *h)
{
    (void)hdc;
    void *previous = selectedObject ? selectedObject : &stockObjects[0];
    selectedObject = h;
    return previous;
}

STUB_EXPORT void LineTo(void *hdc, int32_t x, int32_t y)
{
    (void)hdc;
    (void)x;
    (void)y;
}

STUB_EXPORT void Rectangle(void *hdc, int32_t x1, int32_t y1, int32_t x2, int32_t y2)
{
    (void)hdc;
    (void)x1;
    (void)y1;
    (void)x2;
    (void)y2;
}

STUB_EXPORT void *GetStockObject(int32_t style)
{
    if (style < 0 || style >= 20)
        return NULL;
    stockObjects[style].kind = 2;
    stockObjects[style].style = style;
    return &stockObjects[style];
}

/* ================================ kernel32 private profile ================================ */

typedef struct {
    char **lines;
    int n;
} Ini;

static char *ini_path(const char *file)
{
    char *p = str_dup(file);
    path_fix(p);
    return p;
}

static void ini_free(Ini *ini)
{
    for (int i = 0; i < ini->n; i++)
        free(ini->lines[i]);
    free(ini->lines);
    ini->lines = NULL;
    ini->n = 0;
}

static int ini_insert(Ini *ini, int at, const char *text)
{
    char **n = realloc(ini->lines, sizeof(char *) * ((size_t)ini->n + 1));
    char *copy = str_dup(text);
    if (!n || !copy) {
        if (n)
            ini->lines = n;
        free(copy);
        return -1;
    }
    ini->lines = n;
    memmove(&n[at + 1], &n[at], sizeof(char *) * (size_t)(ini->n - at));
    n[at] = copy;
    ini->n++;
    return 0;
}

static void ini_remove(Ini *ini, int at)
{
    free(ini->lines[at]);
    memmove(&ini->lines[at], &ini->lines[at + 1], sizeof(char *) * (size_t)(ini->n - at - 1));
    ini->n--;
}

static void ini_load(Ini *ini, const char *path)
{
    size_t size = 0;
    ini->lines = NULL;
    ini->n = 0;
    uint8_t *data = read_file(path, &size);
    if (!data)
        return;
    char *text = (char *)data;
    if (size >= 3 && !memcmp(text, "\xEF\xBB\xBF", 3))
        text += 3;
    char *save = NULL;
    for (char *line = strtok_r(text, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
        size_t len = strlen(line);
        if (len && line[len - 1] == '\r')
            line[len - 1] = 0;
        if (ini_insert(ini, ini->n, line) != 0)
            break;
    }
    free(data);
}

static int ini_save(const Ini *ini, const char *path)
{
    FILE *f = fopen(path, "w");
    if (!f)
        return -1;
    for (int i = 0; i < ini->n; i++)
        fprintf(f, "%s\r\n", ini->lines[i]);
    return fclose(f);
}

static const char *skip_ws(const char *s)
{
    while (*s == ' ' || *s == '\t')
        s++;
    return s;
}

/* Whether the line is the header of a section; its name goes to name when given. */
static int is_section(const char *line, const char *name)
{
    const char *s = skip_ws(line);
    if (*s != '[')
        return 0;
    const char *e = strchr(s, ']');
    if (!e)
        return 0;
    if (!name)
        return 1;
    const char *a = skip_ws(s + 1);
    const char *b = e;
    while (b > a && (b[-1] == ' ' || b[-1] == '\t'))
        b--;
    return strlen(name) == (size_t)(b - a) && !strncasecmp(a, name, (size_t)(b - a));
}

static int find_section(const Ini *ini, const char *name)
{
    for (int i = 0; i < ini->n; i++)
        if (is_section(ini->lines[i], name))
            return i;
    return -1;
}

/* End of the section starting at header index h (index of the next header or the end). */
static int section_end(const Ini *ini, int h)
{
    int i = h + 1;
    while (i < ini->n && !is_section(ini->lines[i], NULL))
        i++;
    return i;
}

/* The key of a "key=value" line (trimmed) into key; returns the value start or NULL. */
static const char *split_line(const char *line, char *key, size_t cap)
{
    const char *s = skip_ws(line);
    if (*s == ';' || *s == '#' || *s == '[')
        return NULL;
    const char *eq = strchr(s, '=');
    if (!eq)
        return NULL;
    const char *e = eq;
    while (e > s && (e[-1] == ' ' || e[-1] == '\t'))
        e--;
    size_t n = (size_t)(e - s);
    if (n >= cap)
        n = cap - 1;
    memcpy(key, s, n);
    key[n] = 0;
    return skip_ws(eq + 1);
}

static int find_key(const Ini *ini, int h, const char *key)
{
    int end = section_end(ini, h);
    char k[1024];
    for (int i = h + 1; i < end; i++)
        if (split_line(ini->lines[i], k, sizeof k) && !strcasecmp(k, key))
            return i;
    return -1;
}

/* The value of a key with trailing blanks and one pair of enclosing quotes removed. */
static char *value_of(const char *v)
{
    char *r = str_dup(v);
    if (!r)
        return NULL;
    size_t n = strlen(r);
    while (n && (r[n - 1] == ' ' || r[n - 1] == '\t'))
        r[--n] = 0;
    if (n >= 2 && ((r[0] == '"' && r[n - 1] == '"') || (r[0] == '\'' && r[n - 1] == '\''))) {
        memmove(r, r + 1, n - 2);
        r[n - 2] = 0;
    }
    return r;
}

/* Copies a list of strings as "a\0b\0\0" into out (size bytes); returns chars written without the
 * last terminator, as the Win32 calls do. */
static int32_t put_list(char *out, int32_t size, char **items, int n)
{
    if (!out || size < 2) {
        if (out && size > 0)
            out[0] = 0;
        return 0;
    }
    int32_t o = 0;
    for (int i = 0; i < n; i++) {
        size_t len = strlen(items[i]);
        if (o + (int32_t)len + 2 > size) {
            out[size - 2] = 0;
            out[size - 1] = 0;
            return size - 2;
        }
        memcpy(out + o, items[i], len + 1);
        o += (int32_t)len + 1;
    }
    out[o] = 0;
    return o > 0 ? o : 0;
}

STUB_EXPORT int32_t GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int32_t size,
                                            const char *file)
{
    char *path = ini_path(file);
    Ini ini;
    ini_load(&ini, path ? path : "");
    free(path);
    int32_t r = 0;
    if (!section || !key) {                  /* the names of the sections, or of a section's keys */
        char **items = calloc((size_t)ini.n + 1, sizeof(char *));
        int n = 0;
        int h = section ? find_section(&ini, section) : -1;
        for (int i = 0; items && i < ini.n; i++) {
            char k[1024];
            if (!section && is_section(ini.lines[i], NULL)) {
                const char *a = skip_ws(ini.lines[i]) + 1;
                const char *b = strchr(a, ']');
                items[n] = strndup(a, (size_t)(b - a));
                if (items[n])
                    n++;
            } else if (section && h >= 0 && i > h && i < section_end(&ini, h) && split_line(ini.lines[i], k, sizeof k)) {
                items[n] = str_dup(k);
                if (items[n])
                    n++;
            }
        }
        r = put_list(out, size, items, n);
        for (int i = 0; i < n; i++)
            free(items[i]);
        free(items);
    } else {
        int h = find_section(&ini, section);
        int k = h >= 0 ? find_key(&ini, h, key) : -1;
        char name[1024];
        char *v = k >= 0 ? value_of(split_line(ini.lines[k], name, sizeof name)) : value_of(def ? def : "");
        if (out && size > 0) {
            size_t len = v ? strlen(v) : 0;
            if (len > (size_t)size - 1)
                len = (size_t)size - 1;
            if (len)
                memcpy(out, v, len);
            out[len] = 0;
            r = (int32_t)len;
        }
        free(v);
    }
    ini_free(&ini);
    return r;
}

STUB_EXPORT int32_t GetPrivateProfileInt(const char *section, const char *key, int32_t def, const char *file)
{
    char buf[64];
    if (!section || !key)
        return def;
    char *path = ini_path(file);
    Ini ini;
    ini_load(&ini, path ? path : "");
    free(path);
    int h = find_section(&ini, section);
    int k = h >= 0 ? find_key(&ini, h, key) : -1;
    int32_t r = def;
    if (k >= 0) {
        char name[1024];
        snprintf(buf, sizeof buf, "%s", split_line(ini.lines[k], name, sizeof name));
        const char *s = buf;
        int neg = *s == '-';
        if (*s == '-' || *s == '+')
            s++;
        long v = 0;
        while (isdigit((unsigned char)*s))
            v = v * 10 + (*s++ - '0');
        r = (int32_t)(neg ? -v : v);
    }
    ini_free(&ini);
    return r;
}

STUB_EXPORT int64_t WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    if (!section)
        return 0;
    char *path = ini_path(file);
    if (!path)
        return 0;
    Ini ini;
    ini_load(&ini, path);
    int h = find_section(&ini, section);
    int ok = 1;
    if (!key) {                              /* delete the section */
        if (h >= 0) {
            int end = section_end(&ini, h);
            while (end-- > h)
                ini_remove(&ini, h);
        }
    } else if (!value) {                     /* delete the key */
        int k = h >= 0 ? find_key(&ini, h, key) : -1;
        if (k >= 0)
            ini_remove(&ini, k);
    } else {
        size_t len = strlen(key) + strlen(value) + 2;
        char *line = malloc(len);
        ok = line != NULL;
        if (ok) {
            snprintf(line, len, "%s=%s", key, value);
            if (h < 0) {
                size_t hl = strlen(section) + 3;
                char *header = malloc(hl);
                ok = header && (snprintf(header, hl, "[%s]", section), ini_insert(&ini, ini.n, header) == 0) &&
                     ini_insert(&ini, ini.n, line) == 0;
                free(header);
            } else {
                int k = find_key(&ini, h, key);
                if (k >= 0) {
                    free(ini.lines[k]);
                    ini.lines[k] = line;
                    line = NULL;
                } else {
                    int end = section_end(&ini, h);
                    while (end > h + 1 && *skip_ws(ini.lines[end - 1]) == 0)
                        end--;           /* before the blank lines that close the section */
                    ok = ini_insert(&ini, end, line) == 0;
                }
            }
            free(line);
        }
    }
    if (ok)
        ok = ini_save(&ini, path) == 0;
    ini_free(&ini);
    free(path);
    return ok ? 1 : 0;
}

STUB_EXPORT int32_t GetPrivateProfileSection(const char *section, uint8_t *out, int32_t size, const char *file)
{
    if (!out || size < 4)
        return 0;
    char *path = ini_path(file);
    Ini ini;
    ini_load(&ini, path ? path : "");
    free(path);
    int h = section ? find_section(&ini, section) : -1;
    int32_t units = 0, cap = size / 2;      /* UTF-16 units that fit, terminators included */
    wchar16 *w = (wchar16 *)out;
    if (h >= 0) {
        int end = section_end(&ini, h);
        for (int i = h + 1; i < end; i++) {
            const char *s = skip_ws(ini.lines[i]);
            if (!*s || *s == ';' || *s == '#')
                continue;
            size_t need = utf8_to_u16(s, NULL, 0);
            if (units + (int32_t)need + 2 > cap)
                break;
            wchar16 tmp[4096];
            if (need >= sizeof tmp / 2)
                continue;
            utf8_to_u16(s, tmp, need + 1);
            memcpy(w + units, tmp, (need + 1) * 2);
            units += (int32_t)need + 1;
        }
    }
    w[units] = 0;
    if (units == 0)
        w[1] = 0;
    ini_free(&ini);
    return units;
}

STUB_EXPORT int32_t WritePrivateProfileSection(const char *section, const uint8_t *data, const char *file)
{
    if (!section)
        return 0;
    char *path = ini_path(file);
    if (!path)
        return 0;
    Ini ini;
    ini_load(&ini, path);
    int h = find_section(&ini, section);
    int ok = 1;
    if (h >= 0) {                            /* the section's old keys go */
        int end = section_end(&ini, h);
        for (int i = end - 1; i > h; i--)
            ini_remove(&ini, i);
    } else {
        size_t hl = strlen(section) + 3;
        char *header = malloc(hl);
        ok = header && (snprintf(header, hl, "[%s]", section), ini_insert(&ini, ini.n, header) == 0);
        free(header);
        h = ini.n - 1;
    }
    const wchar16 *w = (const wchar16 *)data;
    int at = h + 1;
    while (ok && w && *w) {                  /* "key=value\0...\0\0" in UTF-16 */
        char *line = u16_to_utf8(w);
        ok = line && ini_insert(&ini, at++, line) == 0;
        free(line);
        w += u16len(w) + 1;
    }
    if (ok)
        ok = ini_save(&ini, path) == 0;
    ini_free(&ini);
    free(path);
    return ok ? 1 : 0;
}
