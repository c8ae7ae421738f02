/*
 * atml3.c - stand-in for atml3.dll, the graphics import library MarkerLib.NET P/Invokes
 * (MarkerLib.NET's atml3PInvoke.cs: atml_WLImport then atml_GetImportedVectorBytes, state kept in between).
 *
 * Excellon drill files (plain text, the .ex2 import of MarkerLib.NET's EX2Filter.cs) are read for real: every
 * drill hit becomes a dot in the float vector list the callers parse (triples opcode, value1,
 * value2, as MarkerLib.NET's PolyLinePen.cs reads them): a pen select per tool, then JUMP x y and DOT 0 0 per
 * hole, coordinates in micrometres. EMF/WMF (MarkerLib.NET's EMFFilter.cs) are Windows metafiles this stand-in
 * cannot render: the import reports that the file could not be imported.
 */
#define _GNU_SOURCE
#include "stub_util.h"

#include <ctype.h>
#include <math.h>
#include <strings.h>

#define WL_OK 0
#define WL_FILE_NOT_FOUND 121    /* LECResponse.FileNotFound */
#define WL_GRAPHIC_FORMAT 240    /* LECResponse.GraphicFileFormat: the file could not be imported */
#define WL_BAD_ARG 9             /* LECResponse.BadArg */
#define WL_OUT_OF_MEMORY 73      /* LECResponse.OutOfMemory */

/* WinLaseOpcodes (CalriNo.LECCommonLib's WinLaseOpcodes.cs) the vector list uses; the readers name them JUMP, DOT, PEN. */
#define OP_JUMP 0                /* Jump_Abs */
#define OP_DOT 1                 /* Laser_On */
#define OP_PEN 7                 /* Set_Pen */

static float *imported;
static int32_t importedCount;   /* floats */

typedef struct {
    int metric;
    int leadingZeros;            /* LZ: leading zeros kept, trailing ones dropped */
    int intDigits, decDigits;
    int incremental;
    double x, y;
    bytebuf out;
    int holes, skipped, tool;
} Excellon;

static void put_triple(Excellon *e, float op, float a, float b)
{
    float t[3] = {op, a, b};
    bb_put(&e->out, t, sizeof t);
}

/* A coordinate field: decimal text, or digits in the file's implicit format. */
static double coord(const Excellon *e, const char *s, const char **end)
{
    const char *p = s;
    int neg = 0;
    if (*p == '+' || *p == '-')
        neg = *p++ == '-';
    const char *digits = p;
    while (isdigit((unsigned char)*p) || *p == '.')
        p++;
    *end = p;
    size_t n = (size_t)(p - digits);
    char buf[64];
    if (n == 0 || n >= sizeof buf)
        return 0;
    memcpy(buf, digits, n);
    buf[n] = 0;
    double v;
    if (strchr(buf, '.')) {
        v = atof(buf);
    } else if (e->leadingZeros) {
        /* digits count from the left: pad the missing trailing zeros */
        v = atof(buf);
        int total = e->intDigits + e->decDigits;
        for (size_t k = n; k < (size_t)total; k++)
            v *= 10;
        v /= pow(10, e->decDigits);
    } else {
        v = atof(buf) / pow(10, e->decDigits);
    }
    return neg ? -v : v;
}

static void excellon_line(Excellon *e, char *line)
{
    char *s = line;
    while (isspace((unsigned char)*s))
        s++;
    size_t n = strlen(s);
    while (n && isspace((unsigned char)s[n - 1]))
        s[--n] = 0;
    if (!n || *s == ';')
        return;
    if (!strncasecmp(s, "INCH", 4) || !strncasecmp(s, "METRIC", 6)) {
        e->metric = toupper((unsigned char)s[0]) == 'M';
        e->intDigits = e->metric ? 3 : 2;
        e->decDigits = e->metric ? 3 : 4;
        if (strstr(s, ",LZ") || strstr(s, ",lz"))
            e->leadingZeros = 1;
        else if (strstr(s, ",TZ") || strstr(s, ",tz"))
            e->leadingZeros = 0;
        char *fmt = strchr(s, '0');
        if (fmt && strchr(fmt, '.')) {   /* e.g. METRIC,LZ,000.000 */
            char *dot = strchr(fmt, '.');
            e->intDigits = (int)(dot - fmt);
            e->decDigits = (int)strspn(dot + 1, "0");
        }
        return;
    }
    if (!strcmp(s, "M72")) {
        e->metric = 0;
        return;
    }
    if (!strcmp(s, "M71")) {
        e->metric = 1;
        return;
    }
    if (!strcmp(s, "G90")) {
        e->incremental = 0;
        return;
    }
    if (!strcmp(s, "G91")) {
        e->incremental = 1;
        return;
    }
    if (toupper((unsigned char)s[0]) == 'T' && isdigit((unsigned char)s[1])) {
        int tool = atoi(s + 1);
        if (!strpbrk(s, "Cc") && tool != e->tool) {   /* a tool definition ("T1C0.8") selects nothing */
            e->tool = tool;
            put_triple(e, OP_PEN, (float)tool, 0);
        }
        return;
    }
    if (toupper((unsigned char)s[0]) == 'X' || toupper((unsigned char)s[0]) == 'Y') {
        double x = e->incremental ? 0 : e->x, y = e->incremental ? 0 : e->y;
        const char *p = s;
        int hasX = 0, hasY = 0;
        while (*p) {
            char c = (char)toupper((unsigned char)*p);
            if (c == 'X') {
                x = coord(e, p + 1, &p);
                hasX = 1;
            } else if (c == 'Y') {
                y = coord(e, p + 1, &p);
                hasY = 1;
            } else if (c == 'G') {        /* G85 slot and other routing: not a drill hit */
                e->skipped++;
                return;
            } else {
                p++;
            }
        }
        if (e->incremental) {
            x += e->x;
            y += e->y;
        }
        if (!hasX && !hasY)
            return;
        e->x = x;
        e->y = y;
        double scale = e->metric ? 1000.0 : 25400.0;
        put_triple(e, OP_JUMP, (float)(x * scale), (float)(y * scale));
        put_triple(e, OP_DOT, 0, 0);
        e->holes++;
        return;
    }
    if (toupper((unsigned char)s[0]) == 'G' && (!strncmp(s + 1, "00", 2) || !strncmp(s + 1, "01", 2) ||
                                               !strncmp(s + 1, "02", 2) || !strncmp(s + 1, "03", 2)))
        e->skipped++;                    /* routing moves are not drill hits */
}

static int is_metafile(const char *path)
{
    const char *ext = strrchr(path, '.');
    return ext && (!strcasecmp(ext, ".emf") || !strcasecmp(ext, ".wmf"));
}

STUB_EXPORT int32_t atml_WLImport(const wchar16 *fileName, int32_t fileType, int32_t *incomplete, int32_t *byteSize)
{
    (void)fileType;
    free(imported);
    imported = NULL;
    importedCount = 0;
    if (byteSize)
        *byteSize = 0;
    if (incomplete)
        *incomplete = 0;
    char *path = path_from_u16(fileName);
    if (!path)
        return WL_BAD_ARG;
    size_t size = 0;
    uint8_t *text = read_file(path, &size);
    int meta = is_metafile(path);
    free(path);
    if (!text)
        return WL_FILE_NOT_FOUND;
    if (meta) {
        free(text);
        return WL_GRAPHIC_FORMAT;
    }
    Excellon e;
    memset(&e, 0, sizeof e);
    e.intDigits = 2;
    e.decDigits = 4;
    e.tool = -1;
    char *save = NULL;
    for (char *line = strtok_r((char *)text, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
        if (!strcmp(line, "M30") || !strcmp(line, "M00"))
            break;
        excellon_line(&e, line);
    }
    free(text);
    if (!e.holes) {
        free(e.out.data);
        return WL_GRAPHIC_FORMAT;
    }
    imported = (float *)e.out.data;
    importedCount = (int32_t)(e.out.len / sizeof(float));
    if (byteSize)
        *byteSize = (int32_t)e.out.len;
    if (incomplete)
        *incomplete = e.skipped ? 1 : 0;
    return WL_OK;
}

STUB_EXPORT int32_t atml_GetImportedVectorBytes(uint8_t *bytes, int32_t byteSize)
{
    if (!imported)
        return WL_GRAPHIC_FORMAT;
    if (!bytes || byteSize < (int32_t)(importedCount * sizeof(float)))
        return WL_BAD_ARG;
    memcpy(bytes, imported, (size_t)importedCount * sizeof(float));
    return WL_OK;
}
