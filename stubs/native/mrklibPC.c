/*
 * mrklibPC.c - stand-in for mrklibPC.dll, the native marking engine and laser-controller driver that
 * MarkerLib.NET (MarkerLibPInvoke.cs) P/Invokes. The engine is not shipped here and drives PCIe,
 * USB and Ethernet marking cards, so this is a plain stand-in that lets the managed code run:
 *
 *  - it keeps the nine callbacks InitializeMarkerLibrary registers and calls them with the same
 *    signatures as the delegates in MarkerLib.NET's LECLibrary.cs (platform calling convention, LPWStr as UTF-16);
 *  - it keeps jobs, objects and config/font records with the bytes the managed side sets and hands
 *    them back (job 0 is the default job each new job starts from); a record never set reads as an
 *    object header with no properties (the layout of
 *    CalriNo.LECCommonLib's LECJobFileHeader.cs), so LECJob/LECBase/BaseConfiguration.FromBytes apply their defaults;
 *  - it saves a job to the file SaveJobToFile names and loads it back (its own container, see
 *    job_save), steps Undo/Redo through the states the managed side set with SetJobProps;
 *  - it builds the outline of the marks whose outline follows from their properties: a line, a box
 *    (its corners rounded as RadiusPercent or CornerRadiusRWU set), a polygon, ellipse or arc
 *    (NumSides, StartAngle, EndAngle), a spiral and a point, each SHAPE_SIZE across about the origin
 *    and then moved by the matrices TransformLECObject sent; vector objects (and polylines) keep the
 *    vectors they were given, or the outline set for them since (their nodes edited), moved by those
 *    matrices. It hands back their extents, frame corners and vectors (the outline list LECMark
 *    reads), the same vectors, dots as Jump_Fire (the display list) and a shape's matrix in its
 *    record (see mark_outline, obj_record); texts, barcodes and bitmaps get no geometry: the vectors
 *    set are the vectors returned. It has no fonts or symbol tables. A new mark starts with one
 *    outline pass; Show Message and Run Application come back as the UI and shell objects (LECUI,
 *    LECWinCEShell);
 *  - it checks barcode strings against the character sets and lengths LECLibrary.GetBarcodeErrorText
 *    states for each code type, and takes any string for the types those messages leave open;
 *  - it reports one simulated controller to detection, accepts connect, device props and execution,
 *    completing ExecuteObjects/ExecutePreview/ExecuteMotion by raising the job and device events the
 *    managed handlers (MarkerLib.NET's MarkExecution.cs, MotionManager.cs) wait for; the remote-API lines go over
 *    TCP to the controller's address (a device stand-in answers there), as the real driver does;
 *  - its remote API service takes a host's remote-API lines on 127.0.0.1 and raises the remote-API
 *    events the program handles (see the end of this file);
 *  - its licence exports refuse: no licence bits, the unlicensed product code, no object type valid.
 *
 * Numbers of enums are the ones CalriNo.LECDefinitions and CalriNo.LECCommonLib declare; where the managed code reads a value under a name
 * those enums do not declare, the comment next to the constant says which name it is meant to be.
 */
#define _GNU_SOURCE
#include "stub_util.h"

#include <arpa/inet.h>
#include <dirent.h>
#include <ifaddrs.h>
#include <math.h>
#include <netdb.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/statvfs.h>
#include <time.h>
#include <unistd.h>

/* ---- LECResponse values (CalriNo.LECDefinitions' Enums.cs) ---- */
#define R_SUCCESS 0              /* Success (read as SUCCESS, LEC_OK, ...) */
#define R_BUSY 2                 /* Busy */
#define R_NO_JOB 3               /* NoJob */
#define R_LICENSE_UNAVAILABLE 6  /* LicenseUnavailable: every licence answer */
#define R_BAD_ARG 9              /* BadArg */
#define R_API_TIMEOUT 35         /* APICommandTimeout */
#define R_DEVICE_NOT_FOUND 52    /* DeviceNotFound */
#define R_CANNOT_CONNECT_API 56  /* CannotConnectToAPI */
#define R_NO_CONFIG_RECORD 59    /* NoConfigRecord */
#define R_NO_DATA 61             /* NoData */
#define R_OUT_OF_MEMORY 73       /* OutOfMemory */
#define R_NO_OBJECT 104          /* NoObject */
#define R_WRITE_FAIL 113         /* WriteFail */
#define R_JOB_FILE_FORMAT 114    /* JobFileFormat */
#define R_NOT_AVAILABLE 119      /* NotAvailable: nothing to undo/redo */
#define R_FILE_NOT_FOUND 121     /* FileNotFound */
#define R_FILE_CREATION 122      /* FileCreationError */
#define R_PATH_NOT_FOUND 124     /* PathNotFound */
#define R_BAD_CHARSET 457        /* LEC_BAD_CHARSET: a barcode string character */
#define R_BAD_MIN 459            /* LEC_BAD_MIN: a barcode string length */

/* ---- LECJobEvents (CalriNo.LECDefinitions' Enums.cs, implicit numbering) ---- */
#define JE_DEVICE_CONNECTING 1   /* je_DeviceConnecting: DeviceConnecting */
#define JE_OBJECT_BUILDING 12    /* je_ObjectBuilding: BuildingObject */
#define JE_PREVIEW_BUILDING 18   /* je_PreviewBuilding: PreviewProgramBuilding */
#define JE_PREVIEW_EXECUTING 19  /* je_PreviewExecuting: PreviewProgramExecuting */

/* ---- ServerEvents (CalriNo.LECDefinitions' Enums.cs) carried in DeviceEvent's highPayload ---- */
#define SE_BEGIN_JOB 0           /* Begin_Job: DeviceEvent_BeginJob (low 16 bits) */
#define SE_END_JOB 1             /* End_Job: DeviceEvent_EndJob (low 16 bits) */
#define SE_RUNTIME_GROUP 0x5040  /* runtime group in the low 16 bits, event in the high 16 bits */
#define SE_BEGIN_OBJECT 2        /* Begin_Object: DeviceEvent_Begin_Object */
#define SE_END_OBJECT 3          /* End_Object: DeviceEvent_End_Object */
#define SE_JOB_ABORT 9           /* Job_Abort: DeviceEvent_Process_Abort */
#define WAIT_IO_OBJECT 0xFFFFu   /* lowPayload of the input-wait Begin/End_Object pair */

/* ---- LECMotionEvents (CalriNo.LECDefinitions' Enums.cs) ---- */
#define ME_START 2               /* me_Start: MotionMoveStart */
#define ME_STATUS_UPDATE 3       /* me_StatusUpdate: MotionMoveUpdate */
#define ME_COMPLETE 4            /* me_Complete: MotionMoveComplete */

/* ---- UndoRedoState (CalriNo.LECDefinitions' LaserDefs.cs) ---- */
#define URS_NONE 0               /* la_Start: no undo/redo step (read as UndoRedoState.None) */
#define URS_ZOOM 26              /* la_Zoom, la_Pan, la_SaveDefaults, la_ForceEvent: view-only, */
#define URS_PAN 27               /* recorded as no undo step */
#define URS_SAVEDEFAULTS 28
#define URS_FORCEEVENT 29
#define UNDO_LIMIT 100

/* ---- ConfigurationFileType (CalriNo.LECDefinitions' EnumDefs.cs) ---- */
#define CFG_LASER 0              /* cf_Laser: CFG_LASER */
#define CFG_CONTROLLER 2         /* cf_Controller */
#define CFG_LENS 3               /* cf_Lens: CFG_LENS */
#define CFG_MOTION 4             /* cf_Motion: CFG_MOTION */

/* ---- HardwareModel / ConnectionStatus (CalriNo.LECDefinitions' EnumDefs.cs) of the simulated controller ---- */
#define SIM_MODEL 1              /* LEC1: an Ethernet LEC controller */
#define STATUS_AVAILABLE 0       /* Status_Available */
#define STATUS_CONNECTED_HERE 2  /* Status_ConnectedHere */

#define WL_UNLICENSED_PRODUCT 0  /* WinLaseProductCode.WL_Undefined: Unlicensed / NOPRODUCT */

#define OBJ_HEADER_SIZE 206      /* LECObjectHeader: 200-byte type, ushort count, int table offset */
#define PROP_HEADER_SIZE 110     /* LECPropertyHeader: int size, 50+50 names, int offset, ushort rank */
#define JUMP_SIZE 8              /* JumpTable: int offset, int size */
#define JOB_FILE_MAGIC 49374     /* LECJobFileHeader.magicNumber */
#define CFG_FILE_MAGIC "MLCFGREC"

/* ---- callbacks (MarkerLib.NET's LECLibrary.cs delegates) ---- */
typedef void (*JobEventCb)(uint64_t, uint64_t, int32_t, int32_t, int32_t *, int32_t *, int32_t *, void *, int32_t *,
                           void *, int32_t *, int32_t *);
typedef void (*StringEventCb)(uint64_t, uint64_t, void *, int32_t, void *, int32_t, void *, int32_t, void *, int32_t,
                              void *, int32_t);
typedef void (*MotionEventCb)(const wchar16 *, int32_t, int32_t, double, double, int32_t, int32_t, int32_t, int32_t,
                              int32_t, int32_t, const wchar16 *, const wchar16 *);
typedef void (*RemoteAPIEventCb)(uint64_t, uint64_t, int32_t, const wchar16 *);
typedef void (*ActionEventCb)(uint64_t, int32_t, int32_t);
typedef void (*DeviceEventCb)(const wchar16 *, uint32_t, uint32_t);
typedef void (*DeviceDetectCb)(int32_t, void *, int32_t);
typedef void (*NetworkChangeCb)(void);
typedef void (*LogEventCb)(int32_t, void *, int32_t);

static struct {
    JobEventCb job;
    StringEventCb string;
    MotionEventCb motion;
    RemoteAPIEventCb remoteApi;
    ActionEventCb action;
    DeviceEventCb device;
    DeviceDetectCb detect;
    NetworkChangeCb network;
    LogEventCb log;
} cb;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
#define LOCK() pthread_mutex_lock(&lock)
#define UNLOCK() pthread_mutex_unlock(&lock)

/* ======================================================================================== */
/* Property records (the LECObjectHeader / JumpTable / LECPropertyHeader layout)            */
/* ======================================================================================== */

typedef struct {
    char structName[51];
    char propName[51];
    uint16_t rank;
    uint8_t *data;
    int32_t size;
} RecProp;

static uint8_t *rec_build(const char *type, const RecProp *props, int n, int32_t *outSize)
{
    int32_t total = OBJ_HEADER_SIZE + n * JUMP_SIZE;
    for (int i = 0; i < n; i++)
        total += PROP_HEADER_SIZE + props[i].size;
    uint8_t *b = calloc(1, (size_t)total);
    if (!b)
        return NULL;
    size_t tl = strlen(type);
    memcpy(b, type, tl < 100 ? tl : 100);
    uint16_t np = (uint16_t)n;
    int32_t table = OBJ_HEADER_SIZE;
    memcpy(b + 200, &np, 2);
    memcpy(b + 202, &table, 4);
    int32_t at = OBJ_HEADER_SIZE + n * JUMP_SIZE;
    for (int i = 0; i < n; i++) {
        int32_t zero = 0, dataOff = at + PROP_HEADER_SIZE;
        memcpy(b + table + i * JUMP_SIZE, &at, 4);
        memcpy(b + table + i * JUMP_SIZE + 4, &zero, 4);
        memcpy(b + at, &props[i].size, 4);
        memcpy(b + at + 4, props[i].structName, strnlen(props[i].structName, 50));
        memcpy(b + at + 54, props[i].propName, strnlen(props[i].propName, 50));
        memcpy(b + at + 104, &dataOff, 4);
        memcpy(b + at + 108, &props[i].rank, 2);
        if (props[i].size)
            memcpy(b + dataOff, props[i].data, (size_t)props[i].size);
        at = dataOff + props[i].size;
    }
    *outSize = total;
    return b;
}

/* Reads the property records of a record; returns the count or -1 when the layout is broken. The
 * data pointers point into bytes. */
static int rec_parse(const uint8_t *bytes, int32_t size, char *type, RecProp **out)
{
    *out = NULL;
    if (!bytes || size < OBJ_HEADER_SIZE)
        return -1;
    uint16_t n;
    int32_t table;
    memcpy(type, bytes, 100);
    type[100] = 0;
    memcpy(&n, bytes + 200, 2);
    memcpy(&table, bytes + 202, 4);
    if (table < 0 || (int64_t)table + (int64_t)n * JUMP_SIZE > size)
        return -1;
    RecProp *p = calloc(n ? n : 1, sizeof *p);
    if (!p)
        return -1;
    for (int i = 0; i < n; i++) {
        int32_t at, dataOff;
        memcpy(&at, bytes + table + i * JUMP_SIZE, 4);
        if (at < 0 || (int64_t)at + PROP_HEADER_SIZE > size)
            goto bad;
        memcpy(&p[i].size, bytes + at, 4);
        memcpy(p[i].structName, bytes + at + 4, 50);
        memcpy(p[i].propName, bytes + at + 54, 50);
        p[i].structName[50] = p[i].propName[50] = 0;
        memcpy(&dataOff, bytes + at + 104, 4);
        memcpy(&p[i].rank, bytes + at + 108, 2);
        if (p[i].size < 0 || dataOff < 0 || (int64_t)dataOff + p[i].size > size)
            goto bad;
        p[i].data = (uint8_t *)bytes + dataOff;
    }
    *out = p;
    return n;
bad:
    free(p);
    return -1;
}

/* A record holding only the given string properties (UTF-16, as the managed side writes them). */
static uint8_t *rec_strings(const char *type, const char **names, const char **values, int n, int32_t *outSize)
{
    RecProp *p = calloc(n ? n : 1, sizeof *p);
    wchar16 **bufs = calloc(n ? n : 1, sizeof *bufs);
    uint8_t *r = NULL;
    if (!p || !bufs)
        goto done;
    for (int i = 0; i < n; i++) {
        size_t units = utf8_to_u16(values[i], NULL, 0);
        bufs[i] = calloc(units + 1, 2);
        if (!bufs[i])
            goto done;
        utf8_to_u16(values[i], bufs[i], units + 1);
        snprintf(p[i].propName, sizeof p[i].propName, "%s", names[i]);
        p[i].data = (uint8_t *)bufs[i];
        p[i].size = (int32_t)(units * 2);
    }
    r = rec_build(type, p, n, outSize);
done:
    if (bufs)
        for (int i = 0; i < n; i++)
            free(bufs[i]);
    free(bufs);
    free(p);
    return r;
}

/* A copy of a record with one UTF-16 string property replaced (or added). */
static uint8_t *rec_with_string(const uint8_t *bytes, int32_t size, const char *name, const char *value,
                                int32_t *outSize)
{
    char type[101];
    RecProp *p = NULL;
    int n = rec_parse(bytes, size, type, &p);
    if (n < 0)
        return rec_strings("CalriNo.MarkerLib.NET.BaseConfiguration", &name, &value, 1, outSize);
    RecProp *q = calloc((size_t)n + 1, sizeof *q);
    if (!q) {
        free(p);
        return NULL;
    }
    size_t units = utf8_to_u16(value, NULL, 0);
    wchar16 *w = calloc(units + 1, 2);
    if (!w) {
        free(p);
        free(q);
        return NULL;
    }
    utf8_to_u16(value, w, units + 1);
    int m = 0, found = 0;
    for (int i = 0; i < n; i++) {
        q[m] = p[i];
        if (!strcmp(p[i].propName, name)) {
            q[m].data = (uint8_t *)w;
            q[m].size = (int32_t)(units * 2);
            found = 1;
        }
        m++;
    }
    if (!found) {
        snprintf(q[m].propName, sizeof q[m].propName, "%s", name);
        q[m].data = (uint8_t *)w;
        q[m].size = (int32_t)(units * 2);
        m++;
    }
    uint8_t *r = rec_build(type, q, m, outSize);
    free(w);
    free(q);
    free(p);
    return r;
}

/* The UTF-8 value of a UTF-16 string property, or NULL. */
static char *rec_get_string(const uint8_t *bytes, int32_t size, const char *name)
{
    char type[101];
    RecProp *p = NULL;
    char *v = NULL;
    int n = rec_parse(bytes, size, type, &p);
    for (int i = 0; i < n; i++)
        if (!strcmp(p[i].propName, name)) {
            wchar16 *w = calloc((size_t)p[i].size / 2 + 1, 2);
            if (w) {
                memcpy(w, p[i].data, (size_t)(p[i].size / 2) * 2);
                v = u16_to_utf8(w);
                free(w);
            }
            break;
        }
    free(p);
    return v;
}

/* ======================================================================================== */
/* Folders (GetLECPath) and the stand-in's own settings                                      */
/* ======================================================================================== */

static char baseDir[2048];

/* LECFolderLocation in declared order (CalriNo.LECDefinitions' Enums.cs). NULL: no folder on a PC. */
static const char *folderNames[] = {
    "",                          /* ExecutingFolder: the working directory, see folder_path */
    ".",                         /* UserAppDataFolder */
    "Device/Flash/App", "Device/Flash/Driver", "Device/Flash", "Device/USB", "Device/RAM",
    "Jobs", "Jobs/Default", "Device/Flash/Jobs/Default", "Device/Flash/Jobs", "Device/Flash/Jobs/Interactive",
    "Device/USB/Jobs", "Device/Network/Jobs",
    "Profiles", "Device/Flash/Profiles", "Device/USB/Profiles", "Device/Network/Profiles",
    "Fonts", "Device/Flash/Fonts", "Config", "Config/Lasers", "Config/Lenses", "Config/Motion", "Logs",
    "Graphics", "Config/PCIe", "Help", "Device/Flash/Config",
    NULL, NULL, NULL,            /* WebSiteOEM, WebSiteCustom, WebSiteOS */
    "Device/RAM", "Device/RAM/Temp",
};
#define FOLDER_COUNT ((int)(sizeof folderNames / sizeof folderNames[0]))
#define LOC_PC_FONT 18
#define LOC_PC_LASER 21
#define LOC_PC_LENS 22
#define LOC_PC_MOTION 23
#define LOC_PC_LOG 24

static void init_base_dir(void)
{
    const char *env = getenv("MRKLIB_DATA_DIR");
    if (env && *env) {
        snprintf(baseDir, sizeof baseDir, "%s", env);
    } else {
        const char *xdg = getenv("XDG_DATA_HOME");
        const char *home = getenv("HOME");
        if (xdg && *xdg)
            snprintf(baseDir, sizeof baseDir, "%s/CalriNo/LEC", xdg);
        else
            snprintf(baseDir, sizeof baseDir, "%s/.local/share/CalriNo/LEC", home && *home ? home : "/tmp");
    }
    path_fix(baseDir);
}

/* The folder of a location, created when missing; 0 on success. */
static int folder_path(int location, char *out, size_t cap)
{
    if (location < 0 || location >= FOLDER_COUNT || !folderNames[location])
        return -1;
    if (location == 0) {
        if (!getcwd(out, cap))
            return -1;
        return 0;
    }
    if (!strcmp(folderNames[location], "."))
        snprintf(out, cap, "%s", baseDir);
    else
        snprintf(out, cap, "%s/%s", baseDir, folderNames[location]);
    mkdirs(out);
    return 0;
}

static int config_folder(int type, char *out, size_t cap)
{
    switch (type) {
    case CFG_LASER:
        return folder_path(LOC_PC_LASER, out, cap);
    case CFG_LENS:
        return folder_path(LOC_PC_LENS, out, cap);
    case CFG_MOTION:
        return folder_path(LOC_PC_MOTION, out, cap);
    default:
        snprintf(out, cap, "%s/Config/Type%d", baseDir, type);
        mkdirs(out);
        return 0;
    }
}

/* key=value settings the engine keeps across runs (default configs, log settings). */
static char settingsKeys[16][32];
static char settingsValues[16][512];
static int settingsCount;

static void settings_path(char *out, size_t cap)
{
    snprintf(out, cap, "%s/mrklibPC.ini", baseDir);
}

static void settings_load(void)
{
    char path[2200], line[600];
    settingsCount = 0;
    settings_path(path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return;
    while (settingsCount < 16 && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *eq = strchr(line, '=');
        if (!eq)
            continue;
        *eq = 0;
        snprintf(settingsKeys[settingsCount], 32, "%.31s", line);
        snprintf(settingsValues[settingsCount], 512, "%.511s", eq + 1);
        settingsCount++;
    }
    fclose(f);
}

static const char *setting_get(const char *key)
{
    for (int i = 0; i < settingsCount; i++)
        if (!strcmp(settingsKeys[i], key))
            return settingsValues[i];
    return NULL;
}

static void setting_set(const char *key, const char *value)
{
    int i;
    for (i = 0; i < settingsCount; i++)
        if (!strcmp(settingsKeys[i], key))
            break;
    if (i == settingsCount) {
        if (settingsCount == 16)
            return;
        snprintf(settingsKeys[i], 32, "%s", key);
        settingsCount++;
    }
    snprintf(settingsValues[i], 512, "%s", value ? value : "");
    char path[2200];
    settings_path(path, sizeof path);
    mkdirs(baseDir);
    FILE *f = fopen(path, "w");
    if (!f)
        return;
    for (int k = 0; k < settingsCount; k++)
        fprintf(f, "%s=%s\n", settingsKeys[k], settingsValues[k]);
    fclose(f);
}

/* ======================================================================================== */
/* Log                                                                                       */
/* ======================================================================================== */

static int32_t logFlag = -1, logMaxFileSize = 0;
static uint8_t logNewAtBoot = 0;
static int logMemoryEnabled = 0;
static bytebuf logMemory;

static void log_file(char *out, size_t cap)
{
    char dir[2200];
    if (folder_path(LOC_PC_LOG, dir, sizeof dir) != 0)
        snprintf(dir, sizeof dir, "%s", baseDir);
    snprintf(out, cap, "%s/mrklibPC.log", dir);
}

static void log_write(const char *text)
{
    char path[2400], stamp[32];
    time_t now = time(NULL);
    struct tm tmv;
    localtime_r(&now, &tmv);
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", &tmv);
    if (logMemoryEnabled) {
        bb_put(&logMemory, stamp, strlen(stamp));
        bb_put(&logMemory, " ", 1);
        bb_put(&logMemory, text, strlen(text));
        bb_put(&logMemory, "\n", 1);
        return;
    }
    log_file(path, sizeof path);
    struct stat st;
    if (logMaxFileSize > 0 && stat(path, &st) == 0 && st.st_size > (off_t)logMaxFileSize * 1024) {
        int rc = truncate(path, 0);
        (void)rc;
    }
    FILE *f = fopen(path, "a");
    if (!f)
        return;
    fprintf(f, "%s %s\n", stamp, text);
    fclose(f);
}

static void log_flush_memory(void)
{
    if (!logMemory.len)
        return;
    char path[2400];
    log_file(path, sizeof path);
    FILE *f = fopen(path, "a");
    if (f) {
        fwrite(logMemory.data, 1, logMemory.len, f);
        fclose(f);
    }
    logMemory.len = 0;
}

/* ======================================================================================== */
/* Jobs and objects                                                                          */
/* ======================================================================================== */

typedef struct {
    int32_t type;                /* VectorlistType the list was set for */
    uint8_t *outline;
    int32_t outlineSize;
    uint8_t *fill;
    int32_t fillSize;
} VList;

typedef struct {
    uint64_t ref;
    int32_t objID;
    int32_t selected;
    int32_t invalidFlags;
    uint8_t *props;
    int32_t propsSize;
    uint8_t *vectors;            /* the vectors the object was added with (a vector object's: or its outline set since) */
    int32_t vectorsSize;
    VList *lists;
    int32_t nlists;
    uint8_t *pixels;
    int32_t pixelsSize, width, height, stride, xdpi, ydpi;
    double matrix[6];            /* accumulated TransformLECObject matrix (A, B, C, D, Xo, Yo) */
} Obj;

typedef struct {
    uint8_t *props;
    int32_t propsSize;
    Obj *objs;
    int32_t nobjs;
    int32_t label;               /* the UndoRedoState that led away from this state */
} State;

typedef struct Job {
    uint64_t ref;
    State cur, committed;
    State undo[UNDO_LIMIT];
    int nundo;
    State redo[UNDO_LIMIT];
    int nredo;
    int armed;
    struct Job *next;
} Job;

static Job *jobs;
static uint64_t nextRef = 0x1000;

static void obj_free(Obj *o)
{
    free(o->props);
    free(o->vectors);
    for (int i = 0; i < o->nlists; i++) {
        free(o->lists[i].outline);
        free(o->lists[i].fill);
    }
    free(o->lists);
    free(o->pixels);
    memset(o, 0, sizeof *o);
}

static int obj_copy(Obj *d, const Obj *s)
{
    *d = *s;
    d->props = mem_dup(s->props, (size_t)s->propsSize);
    d->vectors = mem_dup(s->vectors, (size_t)s->vectorsSize);
    d->pixels = mem_dup(s->pixels, (size_t)s->pixelsSize);
    d->lists = s->nlists ? calloc((size_t)s->nlists, sizeof(VList)) : NULL;
    for (int i = 0; d->lists && i < s->nlists; i++) {
        d->lists[i] = s->lists[i];
        d->lists[i].outline = mem_dup(s->lists[i].outline, (size_t)s->lists[i].outlineSize);
        d->lists[i].fill = mem_dup(s->lists[i].fill, (size_t)s->lists[i].fillSize);
    }
    return 0;
}

static void state_free(State *s)
{
    free(s->props);
    for (int i = 0; i < s->nobjs; i++)
        obj_free(&s->objs[i]);
    free(s->objs);
    memset(s, 0, sizeof *s);
}

static void state_copy(State *d, const State *s)
{
    d->props = mem_dup(s->props, (size_t)s->propsSize);
    d->propsSize = d->props ? s->propsSize : 0;
    d->nobjs = s->nobjs;
    d->label = s->label;
    d->objs = s->nobjs ? calloc((size_t)s->nobjs, sizeof(Obj)) : NULL;
    if (s->nobjs && !d->objs)
        d->nobjs = 0;
    for (int i = 0; i < d->nobjs; i++)
        obj_copy(&d->objs[i], &s->objs[i]);
}

static int bytes_eq(const uint8_t *a, int32_t an, const uint8_t *b, int32_t bn)
{
    return an == bn && (an == 0 || !memcmp(a, b, (size_t)an));
}

/* Whether two states differ in what an undo step restores (selection is not such a change). */
static int state_eq(const State *a, const State *b)
{
    if (!bytes_eq(a->props, a->propsSize, b->props, b->propsSize) || a->nobjs != b->nobjs)
        return 0;
    for (int i = 0; i < a->nobjs; i++) {
        const Obj *x = &a->objs[i], *y = &b->objs[i];
        if (x->ref != y->ref || x->objID != y->objID || !bytes_eq(x->props, x->propsSize, y->props, y->propsSize) ||
            !bytes_eq(x->vectors, x->vectorsSize, y->vectors, y->vectorsSize) ||
            !bytes_eq(x->pixels, x->pixelsSize, y->pixels, y->pixelsSize) || x->nlists != y->nlists ||
            memcmp(x->matrix, y->matrix, sizeof x->matrix))
            return 0;
        for (int k = 0; k < x->nlists; k++)
            if (x->lists[k].type != y->lists[k].type ||
                !bytes_eq(x->lists[k].outline, x->lists[k].outlineSize, y->lists[k].outline, y->lists[k].outlineSize) ||
                !bytes_eq(x->lists[k].fill, x->lists[k].fillSize, y->lists[k].fill, y->lists[k].fillSize))
                return 0;
    }
    return 1;
}

static Job *default_job(void);

static Job *job_find(uint64_t ref)
{
    for (Job *j = jobs; j; j = j->next)
        if (j->ref == ref)
            return j;
    return ref == 0 ? default_job() : NULL;    /* job 0: the default job (Options > Job Defaults) */
}

static Job *job_new(void)
{
    Job *j = calloc(1, sizeof *j);
    if (!j)
        return NULL;
    j->ref = nextRef++;
    j->next = jobs;
    jobs = j;
    return j;
}

static void job_free(Job *j)
{
    state_free(&j->cur);
    state_free(&j->committed);
    for (int i = 0; i < j->nundo; i++)
        state_free(&j->undo[i]);
    for (int i = 0; i < j->nredo; i++)
        state_free(&j->redo[i]);
    free(j);
}

static int obj_index(const Job *j, uint64_t objRef)
{
    for (int i = 0; i < j->cur.nobjs; i++)
        if (j->cur.objs[i].ref == objRef)
            return i;
    return -1;
}

static Obj *obj_find(Job *j, uint64_t objRef)
{
    int i = obj_index(j, objRef);
    return i < 0 ? NULL : &j->cur.objs[i];
}

static Obj *obj_append(Job *j)
{
    Obj *n = realloc(j->cur.objs, sizeof(Obj) * ((size_t)j->cur.nobjs + 1));
    if (!n)
        return NULL;
    j->cur.objs = n;
    Obj *o = &n[j->cur.nobjs++];
    memset(o, 0, sizeof *o);
    o->ref = nextRef++;
    o->matrix[0] = o->matrix[3] = 1.0;
    return o;
}

static void stack_push(State *stack, int *n, State *s)
{
    if (*n == UNDO_LIMIT) {
        state_free(&stack[0]);
        memmove(stack, stack + 1, sizeof(State) * (UNDO_LIMIT - 1));
        (*n)--;
    }
    stack[(*n)++] = *s;
    memset(s, 0, sizeof *s);
}

static void action_labels(const Job *j, int32_t *undo, int32_t *redo)
{
    *undo = j->nundo ? j->undo[j->nundo - 1].label : URS_NONE;
    *redo = j->nredo ? j->redo[j->nredo - 1].label : URS_NONE;
}

static int32_t copy_out(const uint8_t *src, int32_t srcSize, uint8_t *dst, int32_t *size)
{
    if (dst && *size > 0 && srcSize > 0)
        memcpy(dst, src, (size_t)(srcSize < *size ? srcSize : *size));
    *size = srcSize;
    return R_SUCCESS;
}

/* ======================================================================================== */
/* Config and font records                                                                   */
/* ======================================================================================== */

typedef struct {
    int32_t type;
    uint64_t ref;
    uint8_t *bytes;
    int32_t size;
    char *file;                  /* the file the record lives in */
} ConfigRec;

static ConfigRec *configs;
static int nconfigs;
static uint64_t defaultConfig[8];

typedef struct {
    char *name;
    char *file;
    uint8_t *bytes;
    int32_t size;
} FontRec;

static FontRec *fonts;
static int nfonts;

static ConfigRec *config_find(int32_t type, uint64_t ref)
{
    for (int i = 0; i < nconfigs; i++)
        if (configs[i].type == type && configs[i].ref == ref)
            return &configs[i];
    return NULL;
}

static const char *base_name(const char *path)
{
    const char *s = strrchr(path, '/');
    return s ? s + 1 : path;
}

static char *stem(const char *path)
{
    char *s = str_dup(base_name(path));
    char *dot = s ? strrchr(s, '.') : NULL;
    if (dot && dot != s)
        *dot = 0;
    return s;
}

/* The text of <tag>...</tag> in an XML file's bytes, or NULL. */
static char *xml_element(const char *text, const char *tag)
{
    char open[64], close[64];
    snprintf(open, sizeof open, "<%s>", tag);
    snprintf(close, sizeof close, "</%s>", tag);
    const char *a = strstr(text, open);
    if (!a)
        return NULL;
    a += strlen(open);
    const char *b = strstr(a, close);
    if (!b)
        return NULL;
    char *v = malloc((size_t)(b - a) + 1);
    if (v) {
        memcpy(v, a, (size_t)(b - a));
        v[b - a] = 0;
    }
    return v;
}

/* Builds a record from a file in a config folder: the stand-in's own saved records come back as
 * saved; any other file (the XML the managed side exports) gives a record naming it. */
static int config_from_file(int32_t type, const char *path, ConfigRec *rec)
{
    size_t size = 0;
    uint8_t *data = read_file(path, &size);
    if (!data)
        return -1;
    memset(rec, 0, sizeof *rec);
    rec->type = type;
    rec->file = str_dup(path);
    if (size >= 16 && !memcmp(data, CFG_FILE_MAGIC, 8)) {
        int32_t t, n;
        memcpy(&t, data + 8, 4);
        memcpy(&n, data + 12, 4);
        if (n >= 0 && (size_t)n <= size - 16) {
            rec->bytes = mem_dup(data + 16, (size_t)n);
            rec->size = rec->bytes ? n : 0;
        }
    } else {
        /* the name element the managed ToXML writes: LsrName (LaserConfig), LensName (LensConfig) */
        const char *tag = type == CFG_LASER ? "LsrName" : type == CFG_LENS ? "LensName" : "DisplayName";
        char *name = xml_element((const char *)data, tag);
        if (!name)
            name = xml_element((const char *)data, "DisplayName");
        char *fallback = stem(path);
        const char *names[] = {"DisplayName", "CurrentFilePath"};
        const char *values[] = {name ? name : fallback, base_name(path)};
        rec->bytes = rec_strings("CalriNo.MarkerLib.NET.BaseConfiguration", names, values, 2, &rec->size);
        free(name);
        free(fallback);
    }
    free(data);
    rec->ref = nextRef++;
    return 0;
}

static ConfigRec *config_add(ConfigRec *rec)
{
    ConfigRec *n = realloc(configs, sizeof(ConfigRec) * ((size_t)nconfigs + 1));
    if (!n)
        return NULL;
    configs = n;
    configs[nconfigs] = *rec;
    return &configs[nconfigs++];
}

static int config_save(const ConfigRec *rec, const char *path)
{
    FILE *f = fopen(path, "wb");
    if (!f)
        return -1;
    int32_t t = rec->type, n = rec->size;
    int ok = fwrite(CFG_FILE_MAGIC, 1, 8, f) == 8 && fwrite(&t, 4, 1, f) == 1 && fwrite(&n, 4, 1, f) == 1 &&
             (n == 0 || fwrite(rec->bytes, 1, (size_t)n, f) == (size_t)n);
    return fclose(f) == 0 && ok ? 0 : -1;
}

static char *config_display_name(const ConfigRec *rec)
{
    char *n = rec_get_string(rec->bytes, rec->size, "DisplayName");
    return n ? n : stem(rec->file ? rec->file : "");
}

static void default_key(int32_t type, char *key, size_t cap)
{
    snprintf(key, cap, "DefaultConfig%d", type);
}

static void configs_scan(int32_t type)
{
    char dir[2200];
    if (config_folder(type, dir, sizeof dir) != 0)
        return;
    DIR *d = opendir(dir);
    if (!d)
        return;
    struct dirent *e;
    while ((e = readdir(d))) {
        if (e->d_name[0] == '.')
            continue;
        char path[2600];
        struct stat st;
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        if (stat(path, &st) != 0 || !S_ISREG(st.st_mode))
            continue;
        ConfigRec rec;
        if (config_from_file(type, path, &rec) == 0)
            config_add(&rec);
    }
    closedir(d);
    char key[40];
    default_key(type, key, sizeof key);
    const char *def = setting_get(key);
    for (int i = 0; def && i < nconfigs; i++)
        if (configs[i].type == type && configs[i].file && !strcmp(base_name(configs[i].file), def))
            defaultConfig[type & 7] = configs[i].ref;
}

static uint8_t *font_record(const char *name, const char *file, int32_t *size)
{
    const char *ext = strrchr(file, '.');
    uint8_t isLaser = ext && !strcasecmp(ext, ".fnt");
    uint8_t yes = 1;
    int32_t zero = 0;
    wchar16 *wn = NULL, *wf = NULL;
    size_t nn = utf8_to_u16(name, NULL, 0), nf = utf8_to_u16(base_name(file), NULL, 0);
    wn = calloc(nn + 1, 2);
    wf = calloc(nf + 1, 2);
    uint8_t *r = NULL;
    if (wn && wf) {
        utf8_to_u16(name, wn, nn + 1);
        utf8_to_u16(base_name(file), wf, nf + 1);
        RecProp p[5];
        memset(p, 0, sizeof p);
        strcpy(p[0].propName, "FamilyName");
        p[0].data = (uint8_t *)wn;
        p[0].size = (int32_t)nn * 2;
        strcpy(p[1].propName, "isLaserFont");
        p[1].data = &isLaser;
        p[1].size = 1;
        strcpy(p[2].propName, "hasRegular");
        p[2].data = &yes;
        p[2].size = 1;
        strcpy(p[3].propName, "RegularFileName");
        p[3].data = (uint8_t *)wf;
        p[3].size = (int32_t)nf * 2;
        strcpy(p[4].propName, "RegularIndex");
        p[4].data = (uint8_t *)&zero;
        p[4].size = 4;
        r = rec_build("CalriNo.MarkerLib.NET.InstalledFont", p, 5, size);
    }
    free(wn);
    free(wf);
    return r;
}

static void fonts_clear(void)
{
    for (int i = 0; i < nfonts; i++) {
        free(fonts[i].name);
        free(fonts[i].file);
        free(fonts[i].bytes);
    }
    free(fonts);
    fonts = NULL;
    nfonts = 0;
}

static int is_font_file(const char *name)
{
    const char *ext = strrchr(name, '.');
    return ext && (!strcasecmp(ext, ".fnt") || !strcasecmp(ext, ".ttf") || !strcasecmp(ext, ".otf"));
}

static void fonts_scan(void)
{
    char dir[2200];
    fonts_clear();
    if (folder_path(LOC_PC_FONT, dir, sizeof dir) != 0)
        return;
    DIR *d = opendir(dir);
    if (!d)
        return;
    struct dirent *e;
    while ((e = readdir(d))) {
        if (e->d_name[0] == '.' || !is_font_file(e->d_name))
            continue;
        FontRec *n = realloc(fonts, sizeof(FontRec) * ((size_t)nfonts + 1));
        if (!n)
            break;
        fonts = n;
        char path[2600];
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        FontRec *f = &fonts[nfonts];
        f->file = str_dup(path);
        f->name = stem(path);
        f->bytes = font_record(f->name, path, &f->size);
        if (f->file && f->name && f->bytes)
            nfonts++;
    }
    closedir(d);
}

static int copy_file(const char *from, const char *to)
{
    if (!strcmp(from, to))
        return 0;
    size_t size = 0;
    uint8_t *data = read_file(from, &size);
    if (!data)
        return -1;
    FILE *f = fopen(to, "wb");
    int ok = f && fwrite(data, 1, size, f) == size;
    if (f && fclose(f) != 0)
        ok = 0;
    free(data);
    return ok ? 0 : -1;
}

/* ======================================================================================== */
/* The simulated controller                                                                  */
/* ======================================================================================== */

static struct {
    char id[64];
    char name[64];
    char ip[64];
    int connected;
    uint8_t *props;              /* bytes the managed side set, returned instead of the built record */
    int32_t propsSize;
    uint64_t active[8];          /* active config record per ConfigurationFileType */
} sim;

static void sim_init(void)
{
    const char *ip = getenv("MRKLIB_SIM_DEVICE_IP");
    const char *id = getenv("MRKLIB_SIM_DEVICE_ID");
    snprintf(sim.ip, sizeof sim.ip, "%s", ip && *ip ? ip : "127.0.0.1");
    snprintf(sim.id, sizeof sim.id, "%s", id && *id ? id : "LEC-SIMULATOR");
    snprintf(sim.name, sizeof sim.name, "%s", "LEC Simulator");
}

static int sim_is(const wchar16 *deviceID)
{
    char *id = u16_to_utf8(deviceID);
    int r = id && sim.id[0] && !strcmp(id, sim.id);
    free(id);
    return r;
}

/* The local adapter the controller is reached through: the first IPv4 interface whose subnet holds
 * its address (name empty, addresses 0.0.0.0 when none does). The interface name is also its
 * description, as Mono's NetworkInterface.Description gives it. */
static void sim_adapter(char *name, size_t nameCap, char *ip, char *mask)
{
    struct ifaddrs *list = NULL;
    struct in_addr dev;
    name[0] = 0;
    strcpy(ip, "0.0.0.0");
    strcpy(mask, "0.0.0.0");
    if (inet_pton(AF_INET, sim.ip, &dev) != 1 || getifaddrs(&list) != 0)
        return;
    for (struct ifaddrs *a = list; a; a = a->ifa_next) {
        if (!a->ifa_addr || !a->ifa_netmask || a->ifa_addr->sa_family != AF_INET)
            continue;
        struct in_addr addr = ((struct sockaddr_in *)a->ifa_addr)->sin_addr;
        struct in_addr m = ((struct sockaddr_in *)a->ifa_netmask)->sin_addr;
        if ((addr.s_addr & m.s_addr) != (dev.s_addr & m.s_addr))
            continue;
        snprintf(name, nameCap, "%s", a->ifa_name);
        inet_ntop(AF_INET, &addr, ip, INET_ADDRSTRLEN);
        inet_ntop(AF_INET, &m, mask, INET_ADDRSTRLEN);
        break;
    }
    freeifaddrs(list);
}

/* The controller's free permanent (flash) storage in bytes, as its broadcast reports it: here the free
 * space of the file system holding the engine's data folder, at most what the 32-bit field holds. */
static uint32_t sim_free_perm(void)
{
    struct statvfs fs;
    if (statvfs(baseDir, &fs) != 0)
        return 0;
    unsigned long long bytes = (unsigned long long)fs.f_bavail * fs.f_frsize;
    return bytes > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)bytes;
}

/* The device record BaseDetectedDevice/DetectedDeviceEthernet.FromBytes read: an Ethernet device's
 * ID is its MAC address, and the adapter it is seen on groups it in the device tree. */
static uint8_t *sim_record(int32_t *size)
{
    if (sim.props) {
        uint8_t *copy = mem_dup(sim.props, (size_t)sim.propsSize);
        if (copy)
            *size = sim.propsSize;
        return copy;
    }
    char adapter[64], adapterIP[INET_ADDRSTRLEN], adapterMask[INET_ADDRSTRLEN];
    sim_adapter(adapter, sizeof adapter, adapterIP, adapterMask);
    const char *strNames[] = {"DeviceID", "FriendlyName", "ManufacturerSerialNumber", "IPAddress", "MACAddress",
                              "AdapterName", "AdapterFriendlyName", "AdapterDescription", "AdapterFirstIP",
                              "AdapterFirstNetmask", "NetMask"};
    const char *strValues[] = {sim.id, sim.name, sim.id, sim.ip, sim.id, adapter, adapter, adapter, adapterIP, adapterMask,
                               adapterMask};
    int32_t recSize = 0;
    uint8_t *strRec = rec_strings("CalriNo.MarkerLib.NET.DetectedDeviceEthernet", strNames, strValues, 11, &recSize);
    char type[101];
    RecProp *p = NULL;
    int n = rec_parse(strRec, recSize, type, &p);
    uint8_t *r = NULL;
    if (n >= 0) {
        RecProp *q = calloc((size_t)n + 3, sizeof *q);
        if (q) {
            int32_t model = SIM_MODEL, state = sim.connected ? STATUS_CONNECTED_HERE : STATUS_AVAILABLE;
            uint32_t freePerm = sim_free_perm();
            memcpy(q, p, sizeof(RecProp) * (size_t)n);
            strcpy(q[n].propName, "DeviceModel");
            q[n].data = (uint8_t *)&model;
            q[n].size = 4;
            strcpy(q[n + 1].propName, "StateCode");
            q[n + 1].data = (uint8_t *)&state;
            q[n + 1].size = 4;
            strcpy(q[n + 2].propName, "FreePermStorage");
            q[n + 2].data = (uint8_t *)&freePerm;
            q[n + 2].size = 4;
            r = rec_build(type, q, n + 3, size);
            free(q);
        }
    }
    free(p);
    free(strRec);
    return r;
}

static void sim_report(void)
{
    DeviceDetectCb detect;
    int32_t size = 0;
    LOCK();
    detect = cb.detect;
    uint8_t *rec = sim_record(&size);
    UNLOCK();
    if (detect && rec)
        detect(SIM_MODEL, rec, size);
    free(rec);
}

/* The controller broadcasts its state about once a second; the driver reports the device again each
 * time it hears it (the watch windows count a device silent for 5 s as gone). */
static pthread_t beatThread;
static int beating;
static pthread_cond_t beatCond = PTHREAD_COND_INITIALIZER;

static void *beat_main(void *arg)
{
    (void)arg;
    LOCK();
    while (beating) {
        struct timespec t;
        clock_gettime(CLOCK_REALTIME, &t);
        t.tv_sec += 1;
        pthread_cond_timedwait(&beatCond, &lock, &t);
        if (!beating)
            break;
        UNLOCK();
        sim_report();
        LOCK();
    }
    UNLOCK();
    return NULL;
}

/* Called with the lock held. */
static void beat_start(void)
{
    if (!beating && pthread_create(&beatThread, NULL, beat_main, NULL) == 0)
        beating = 1;
}

static void beat_stop(void)
{
    LOCK();
    int join = beating;
    beating = 0;
    pthread_cond_broadcast(&beatCond);
    UNLOCK();
    if (join)
        pthread_join(beatThread, NULL);
}

/* ---- execution on the simulated controller (events come from a worker thread, as from a device) ---- */

typedef struct {
    int kind;                    /* 0 mark, 1 preview, 2 motion */
    wchar16 deviceID[64];
    wchar16 motionName[128];
    uint64_t jobRef;
    uint64_t *objRefs;
    int32_t *objIndex;
    int32_t count;
    int maskWaitIO, repeat;
    int32_t axis;
    double x, y;                 /* motion: the X and Y of the MotionCommand record */
} Run;

static pthread_t runThread;
static int running, runJoinable, abortRequested;
static pthread_cond_t runCond = PTHREAD_COND_INITIALIZER;
static double previewMatrix[6] = {1, 0, 0, 1, 0, 0};

static void raise_job(uint64_t jobRef, uint64_t objRef, int32_t code, int32_t response)
{
    JobEventCb f;
    LOCK();
    f = cb.job;
    UNLOCK();
    if (!f)
        return;
    int32_t p1 = 0, p2 = 0, p3 = 0, s1 = 0, s2 = 0, ui = R_SUCCESS;
    f(jobRef, objRef, code, response, &p1, &p2, &p3, NULL, &s1, NULL, &s2, &ui);
}

static void raise_device(const wchar16 *id, uint32_t high, uint32_t low)
{
    DeviceEventCb f;
    LOCK();
    f = cb.device;
    UNLOCK();
    if (f)
        f(id, high, low);
}

static int aborted(void)
{
    LOCK();
    int a = abortRequested;
    UNLOCK();
    return a;
}

/* The whole pause, even when a signal (the runtime's garbage collector stops every thread it knows
   with one) cuts the sleep short: a cycle takes its time whatever the host does meanwhile. */
static void pause_ms(int ms)
{
    struct timespec ts = {ms / 1000, (long)(ms % 1000) * 1000000L};
    while (nanosleep(&ts, &ts) == -1 && errno == EINTR)
        ;
}

static void *run_main(void *arg)
{
    Run *r = arg;
    uint32_t runtimeAbort = SE_RUNTIME_GROUP | ((uint32_t)SE_JOB_ABORT << 16);
    if (r->kind == 0) {
        raise_job(r->jobRef, 0, JE_DEVICE_CONNECTING, R_SUCCESS);
        for (int i = 0; i < r->count && !aborted(); i++)
            raise_job(r->jobRef, r->objRefs[i], JE_OBJECT_BUILDING, R_SUCCESS);
        do {
            if (aborted())
                break;
            raise_device(r->deviceID, SE_BEGIN_JOB, 0);
            if (!r->maskWaitIO) {
                raise_device(r->deviceID, SE_RUNTIME_GROUP | ((uint32_t)SE_BEGIN_OBJECT << 16), WAIT_IO_OBJECT);
                raise_device(r->deviceID, SE_RUNTIME_GROUP | ((uint32_t)SE_END_OBJECT << 16), WAIT_IO_OBJECT);
            }
            for (int i = 0; i < r->count && !aborted(); i++) {
                raise_device(r->deviceID, SE_RUNTIME_GROUP | ((uint32_t)SE_BEGIN_OBJECT << 16), (uint32_t)r->objIndex[i]);
                raise_device(r->deviceID, SE_RUNTIME_GROUP | ((uint32_t)SE_END_OBJECT << 16), (uint32_t)r->objIndex[i]);
            }
            if (aborted())
                break;
            raise_device(r->deviceID, SE_END_JOB, 0);
            if (r->repeat)
                pause_ms(100);
        } while (r->repeat);
        if (aborted())
            raise_device(r->deviceID, runtimeAbort, 0);
    } else if (r->kind == 1) {
        raise_job(r->jobRef, 0, JE_PREVIEW_BUILDING, R_SUCCESS);
        raise_job(r->jobRef, 0, JE_PREVIEW_EXECUTING, R_SUCCESS);
        LOCK();
        while (!abortRequested)
            pthread_cond_wait(&runCond, &lock);
        UNLOCK();
        raise_device(r->deviceID, runtimeAbort, 0);
    } else {
        MotionEventCb f;
        LOCK();
        f = cb.motion;
        UNLOCK();
        static const wchar16 empty[1] = {0};
        if (f) {
            f(r->motionName, r->axis, ME_START, 0, 0, 0, 0, 0, 0, 0, 0, empty, empty);
            f(r->motionName, r->axis, ME_STATUS_UPDATE, r->x, r->y, 0, 0, 0, 0, 0, 0, empty, empty);
            f(r->motionName, r->axis, ME_COMPLETE, r->x, r->y, 0, 0, 0, 0, 0, 0, empty, empty);
        }
    }
    LOCK();
    running = 0;
    UNLOCK();
    free(r->objRefs);
    free(r->objIndex);
    free(r);
    return NULL;
}

/* Starts a run; called with the lock held. */
static int32_t run_start(Run *r)
{
    if (running) {
        free(r->objRefs);
        free(r->objIndex);
        free(r);
        return R_BUSY;
    }
    if (runJoinable) {
        pthread_join(runThread, NULL);
        runJoinable = 0;
    }
    running = 1;
    abortRequested = 0;
    if (pthread_create(&runThread, NULL, run_main, r) != 0) {
        running = 0;
        free(r->objRefs);
        free(r->objIndex);
        free(r);
        return R_OUT_OF_MEMORY;
    }
    runJoinable = 1;
    return R_SUCCESS;
}

static void run_stop(void)
{
    LOCK();
    abortRequested = 1;
    pthread_cond_broadcast(&runCond);
    int join = runJoinable;
    runJoinable = 0;
    UNLOCK();
    if (join)
        pthread_join(runThread, NULL);
}

/* ---- remote API: line-based TCP to the controller, keyed by its address ---- */

typedef struct {
    char ip[64];
    int fd;
    char pending[4096];
    size_t npending;
} ApiConn;

static ApiConn apiConns[8];
static pthread_mutex_t apiLock = PTHREAD_MUTEX_INITIALIZER; /* held over blocking network I/O */
#define API_LOCK() pthread_mutex_lock(&apiLock)
#define API_UNLOCK() pthread_mutex_unlock(&apiLock)

static ApiConn *api_find(const char *ip)
{
    for (int i = 0; i < 8; i++)
        if (apiConns[i].fd > 0 && !strcmp(apiConns[i].ip, ip))
            return &apiConns[i];
    return NULL;
}

static void api_close(ApiConn *c)
{
    if (c && c->fd > 0) {
        close(c->fd);
        c->fd = 0;
        c->npending = 0;
    }
}

/* One line (without its CR/LF) within timeoutMs; 0 on success. */
static int api_read_line(ApiConn *c, char *out, size_t cap, int timeoutMs)
{
    for (;;) {
        char *nl = memchr(c->pending, '\n', c->npending);
        if (nl) {
            size_t n = (size_t)(nl - c->pending);
            size_t k = n;
            if (k && c->pending[k - 1] == '\r')
                k--;
            if (k >= cap)
                k = cap - 1;
            memcpy(out, c->pending, k);
            out[k] = 0;
            memmove(c->pending, nl + 1, c->npending - n - 1);
            c->npending -= n + 1;
            return 0;
        }
        if (c->npending == sizeof c->pending)
            c->npending = 0;
        struct pollfd pfd = {c->fd, POLLIN, 0};
        int ready;
        /* a signal (the runtime's garbage collector) cutting the wait short is no timeout */
        while ((ready = poll(&pfd, 1, timeoutMs)) == -1 && errno == EINTR)
            ;
        if (ready <= 0)
            return -1;
        ssize_t got = recv(c->fd, c->pending + c->npending, sizeof c->pending - c->npending, 0);
        if (got <= 0)
            return -2;
        c->npending += (size_t)got;
    }
}

static int api_port(void)
{
    const char *p = getenv("MRKLIB_REMOTE_API_PORT");
    int port = p ? atoi(p) : 0;
    return port > 0 ? port : 12500;
}

/* ======================================================================================== */
/* Exports                                                                                   */
/* ======================================================================================== */

static int initialized;

static void svc_start(void); /* the remote API service, at the end of this file */
static void svc_stop(void);

STUB_EXPORT int32_t InitializeMarkerLibrary(JobEventCb je, StringEventCb se, MotionEventCb me, RemoteAPIEventCb rae,
                                            ActionEventCb ae, DeviceEventCb de, DeviceDetectCb dd, NetworkChangeCb nc,
                                            LogEventCb le)
{
    LOCK();
    cb.job = je;
    cb.string = se;
    cb.motion = me;
    cb.remoteApi = rae;
    cb.action = ae;
    cb.device = de;
    cb.detect = dd;
    cb.network = nc;
    cb.log = le;
    if (!initialized) {
        init_base_dir();
        if (mkdirs(baseDir) != 0) {
            UNLOCK();
            return R_FILE_CREATION;
        }
        settings_load();
        const char *v = setting_get("LogFlag");
        if (v)
            logFlag = atoi(v);
        v = setting_get("LogMaxFileSize");
        if (v)
            logMaxFileSize = atoi(v);
        v = setting_get("LogNewAtBoot");
        logNewAtBoot = v && atoi(v);
        if (logNewAtBoot) {
            char path[2400];
            log_file(path, sizeof path);
            int rc = truncate(path, 0);
            (void)rc;
        }
        sim_init();
        beat_start();
        configs_scan(CFG_LASER);
        configs_scan(CFG_LENS);
        configs_scan(CFG_MOTION);
        fonts_scan();
        initialized = 1;
    }
    UNLOCK();
    sim_report();
    svc_start();
    return R_SUCCESS;
}

STUB_EXPORT void ReleaseLibrary(void)
{
    beat_stop();
    svc_stop();
    run_stop();
    API_LOCK();
    for (int i = 0; i < 8; i++)
        api_close(&apiConns[i]);
    API_UNLOCK();
    LOCK();
    while (jobs) {
        Job *n = jobs->next;
        job_free(jobs);
        jobs = n;
    }
    for (int i = 0; i < nconfigs; i++) {
        free(configs[i].bytes);
        free(configs[i].file);
    }
    free(configs);
    configs = NULL;
    nconfigs = 0;
    fonts_clear();
    log_flush_memory();
    free(sim.props);
    sim.props = NULL;
    sim.connected = 0;
    memset(&cb, 0, sizeof cb);
    initialized = 0;
    UNLOCK();
}

/* ---- licence: refuses ---- */

STUB_EXPORT int32_t GetProductCodes(uint8_t *soft, int32_t *softSize, uint8_t *hard, int32_t *hardSize)
{
    (void)soft;
    (void)hard;
    if (softSize)
        *softSize = 0;
    if (hardSize)
        *hardSize = 0;
    return R_LICENSE_UNAVAILABLE;
}

STUB_EXPORT int32_t GetActiveProductCode(int32_t *productCode)
{
    if (productCode)
        *productCode = WL_UNLICENSED_PRODUCT;
    return R_LICENSE_UNAVAILABLE;
}

STUB_EXPORT int32_t GetLicenseCode(uint64_t *licenseCode)
{
    if (licenseCode)
        *licenseCode = 0;
    return R_LICENSE_UNAVAILABLE;
}

STUB_EXPORT int32_t ValidateObjectType(int32_t objID)
{
    (void)objID;
    return R_LICENSE_UNAVAILABLE;
}

/* ---- folders, log ---- */

STUB_EXPORT int32_t GetLECPath(int32_t location, wchar16 *path)
{
    char dir[2400];
    LOCK();
    if (!baseDir[0])
        init_base_dir();
    int r = folder_path(location, dir, sizeof dir);
    UNLOCK();
    if (r != 0) {
        if (path)
            path[0] = 0;
        return location >= 0 && location < FOLDER_COUNT ? R_PATH_NOT_FOUND : R_BAD_ARG;
    }
    if (path)
        utf8_to_u16(dir, path, 256);
    return R_SUCCESS;
}

STUB_EXPORT void ResetDeviceDetection(void)
{
    sim_report();
}

STUB_EXPORT int32_t SetLogSettings(int32_t flag, int32_t maxFileSize, uint8_t newLogAtBoot)
{
    char v[32];
    LOCK();
    logFlag = flag;
    logMaxFileSize = maxFileSize;
    logNewAtBoot = newLogAtBoot ? 1 : 0;
    snprintf(v, sizeof v, "%d", flag);
    setting_set("LogFlag", v);
    snprintf(v, sizeof v, "%d", maxFileSize);
    setting_set("LogMaxFileSize", v);
    setting_set("LogNewAtBoot", logNewAtBoot ? "1" : "0");
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetLogSettings(int32_t *flag, int32_t *maxFileSize, uint8_t *newLogAtBoot)
{
    LOCK();
    if (flag)
        *flag = logFlag;
    if (maxFileSize)
        *maxFileSize = logMaxFileSize;
    if (newLogAtBoot)
        *newLogAtBoot = logNewAtBoot;
    UNLOCK();
    return R_SUCCESS;
}

/* Writes the line when its flag is among the logged ones (0, FLG_ALWAYS's value, always is). */
STUB_EXPORT void Log(int32_t flag, const wchar16 *text)
{
    LogEventCb f;
    LOCK();
    int on = initialized && (flag == 0 || (flag & logFlag) != 0);
    char *t = on ? u16_to_utf8(text) : NULL;
    if (t)
        log_write(t);
    f = cb.log;
    UNLOCK();
    free(t);
    if (on && f && text)
        f(flag, (void *)text, (int32_t)(u16len(text) * 2));
}

STUB_EXPORT void LogMemory(int32_t op)
{
    LOCK();
    if (op == 0) {                /* lmo_Disable */
        log_flush_memory();
        logMemoryEnabled = 0;
    } else if (op == 1) {         /* lmo_Enable */
        logMemoryEnabled = 1;
    } else if (op == 2) {         /* lmo_FlushLogLists */
        log_flush_memory();
    }
    UNLOCK();
}

/* ---- the simulated controller ---- */

STUB_EXPORT int32_t ConnectLECDevice(const wchar16 *deviceID)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    LOCK();
    sim.connected = 1;
    UNLOCK();
    sim_report();
    return R_SUCCESS;
}

STUB_EXPORT int32_t DisconnectLECDevice(const wchar16 *deviceID)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    LOCK();
    sim.connected = 0;
    UNLOCK();
    sim_report();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetConnectedDeviceCount(void)
{
    LOCK();
    int n = sim.connected ? 1 : 0;
    UNLOCK();
    return n;
}

STUB_EXPORT int32_t SetDeviceProps(const wchar16 *deviceID, const uint8_t *bytes, int32_t size)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    LOCK();
    free(sim.props);
    sim.props = mem_dup(bytes, (size_t)size);
    sim.propsSize = sim.props ? size : 0;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetDeviceProps(const wchar16 *deviceID, uint8_t *bytes, int32_t *size)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    if (!size)
        return R_BAD_ARG;
    int32_t n = 0;
    LOCK();
    uint8_t *rec = sim_record(&n);
    UNLOCK();
    if (!rec)
        return R_OUT_OF_MEMORY;
    copy_out(rec, n, bytes, size);
    free(rec);
    return R_SUCCESS;
}

STUB_EXPORT int32_t OpenRemoteAPIConnection(const wchar16 *localIP, const wchar16 *deviceIP, uint8_t disconnectExisting,
                                            uint8_t readPreamble)
{
    (void)localIP;
    char *ip = u16_to_utf8(deviceIP);
    if (!ip)
        return R_BAD_ARG;
    API_LOCK();
    ApiConn *c = api_find(ip);
    if (c && !disconnectExisting) {
        API_UNLOCK();
        free(ip);
        return R_SUCCESS;
    }
    api_close(c);
    for (int i = 0; !c && i < 8; i++)
        if (apiConns[i].fd <= 0)
            c = &apiConns[i];
    if (!c) {
        API_UNLOCK();
        free(ip);
        return R_BUSY;
    }
    char port[16];
    snprintf(port, sizeof port, "%d", api_port());
    struct addrinfo hints, *res = NULL;
    memset(&hints, 0, sizeof hints);
    hints.ai_socktype = SOCK_STREAM;
    int fd = -1;
    if (getaddrinfo(ip, port, &hints, &res) == 0) {
        for (struct addrinfo *a = res; a && fd < 0; a = a->ai_next) {
            fd = socket(a->ai_family, a->ai_socktype, a->ai_protocol);
            if (fd >= 0 && connect(fd, a->ai_addr, a->ai_addrlen) != 0) {
                close(fd);
                fd = -1;
            }
        }
        freeaddrinfo(res);
    }
    if (fd < 0) {
        API_UNLOCK();
        free(ip);
        return R_CANNOT_CONNECT_API;
    }
    snprintf(c->ip, sizeof c->ip, "%s", ip);
    c->fd = fd;
    c->npending = 0;
    int32_t r = R_SUCCESS;
    if (readPreamble) {
        char line[1024];
        if (api_read_line(c, line, sizeof line, 5000) != 0) {
            api_close(c);
            r = R_CANNOT_CONNECT_API;
        }
    }
    API_UNLOCK();
    free(ip);
    return r;
}

STUB_EXPORT int32_t CloseRemoteAPIConnection(const wchar16 *deviceIP)
{
    char *ip = u16_to_utf8(deviceIP);
    API_LOCK();
    api_close(ip ? api_find(ip) : NULL);
    API_UNLOCK();
    free(ip);
    return R_SUCCESS;
}

STUB_EXPORT uint8_t RemoteAPIConnected(const wchar16 *deviceIP)
{
    char *ip = u16_to_utf8(deviceIP);
    API_LOCK();
    int r = ip && api_find(ip) != NULL;
    API_UNLOCK();
    free(ip);
    return (uint8_t)r;
}

/* The response buffer is the managed StringBuilder(3000) marshalled as LPStr. */
#define API_RESPONSE_CAP 3000

STUB_EXPORT int32_t RemoteAPISendLine(const wchar16 *deviceIP, const char *line, char *response, uint8_t waitForResponse,
                                      int32_t readTimeout)
{
    char *ip = u16_to_utf8(deviceIP);
    if (response)
        response[0] = 0;
    API_LOCK();
    ApiConn *c = ip ? api_find(ip) : NULL;
    free(ip);
    if (!c) {
        API_UNLOCK();
        return R_CANNOT_CONNECT_API;
    }
    /* Unread lines are dropped so that the next line read answers this one. */
    struct pollfd pfd = {c->fd, POLLIN, 0};
    while (poll(&pfd, 1, 0) > 0) {
        char junk[1024];
        if (recv(c->fd, junk, sizeof junk, 0) <= 0)
            break;
    }
    c->npending = 0;
    size_t n = line ? strlen(line) : 0;
    if ((n && send(c->fd, line, n, MSG_NOSIGNAL) != (ssize_t)n) || send(c->fd, "\r\n", 2, MSG_NOSIGNAL) != 2) {
        api_close(c);
        API_UNLOCK();
        return R_CANNOT_CONNECT_API;
    }
    int32_t r = R_SUCCESS;
    if (waitForResponse) {
        char buf[API_RESPONSE_CAP];
        int got = api_read_line(c, buf, sizeof buf, readTimeout > 0 ? readTimeout : 1000);
        if (got == 0) {
            if (response)
                memcpy(response, buf, strlen(buf) + 1);
        } else {
            if (got == -2)
                api_close(c);
            r = R_API_TIMEOUT;
        }
    }
    API_UNLOCK();
    return r;
}

STUB_EXPORT int32_t GetCustomMotionControllerName(wchar16 *name)
{
    if (name)
        name[0] = 0;
    return R_SUCCESS;
}

/* ---- fonts ---- */

STUB_EXPORT int32_t NewFontRecord(const wchar16 *fileName)
{
    char *src = path_from_u16(fileName);
    char dir[2200], dst[2600];
    struct stat st;
    if (!src || stat(src, &st) != 0 || !S_ISREG(st.st_mode)) {
        free(src);
        return R_FILE_NOT_FOUND;
    }
    LOCK();
    int32_t r = R_SUCCESS;
    if (folder_path(LOC_PC_FONT, dir, sizeof dir) != 0) {
        r = R_PATH_NOT_FOUND;
    } else {
        snprintf(dst, sizeof dst, "%s/%s", dir, base_name(src));
        if (copy_file(src, dst) != 0)
            r = R_WRITE_FAIL;
        else
            fonts_scan();
    }
    UNLOCK();
    free(src);
    return r;
}

STUB_EXPORT int32_t DeleteFontRecord(const wchar16 *fontName)
{
    char *name = u16_to_utf8(fontName);
    int32_t r = R_NO_DATA;
    LOCK();
    for (int i = 0; name && i < nfonts; i++)
        if (!strcmp(fonts[i].name, name)) {
            unlink(fonts[i].file);
            fonts_scan();
            r = R_SUCCESS;
            break;
        }
    UNLOCK();
    free(name);
    return r;
}

STUB_EXPORT int32_t GetFontRecordProps(int32_t index, int32_t *count, uint8_t *bytes, int32_t *size)
{
    if (!count || !size)
        return R_BAD_ARG;
    LOCK();
    *count = nfonts;
    int32_t r = R_SUCCESS;
    if (index < 0 || index >= nfonts) {
        *size = 0;
        r = nfonts ? R_BAD_ARG : R_SUCCESS;
    } else {
        copy_out(fonts[index].bytes, fonts[index].size, bytes, size);
    }
    UNLOCK();
    return r;
}

STUB_EXPORT int32_t GetFontRecordPropsByName(const wchar16 *fontName, uint8_t *bytes, int32_t *size)
{
    char *name = u16_to_utf8(fontName);
    int32_t r = R_NO_DATA;
    if (!size) {
        free(name);
        return R_BAD_ARG;
    }
    LOCK();
    for (int i = 0; name && i < nfonts; i++)
        if (!strcmp(fonts[i].name, name)) {
            r = copy_out(fonts[i].bytes, fonts[i].size, bytes, size);
            break;
        }
    UNLOCK();
    free(name);
    return r;
}

STUB_EXPORT void EnumerateFontRecords(void)
{
    LOCK();
    fonts_scan();
    UNLOCK();
}

/* ---- config records ---- */

STUB_EXPORT int32_t GetConfigRecordCount(int32_t type, int32_t *count)
{
    if (!count)
        return R_BAD_ARG;
    LOCK();
    int n = 0;
    for (int i = 0; i < nconfigs; i++)
        if (configs[i].type == type)
            n++;
    *count = n;
    UNLOCK();
    return R_SUCCESS;
}

static void name_out(wchar16 *out, const char *name)
{
    if (out)
        utf8_to_u16(name ? name : "", out, 256);
}

STUB_EXPORT int32_t NewConfigRecord(int32_t type, const wchar16 *fileName, uint64_t *recordRef, wchar16 *newDisplayName)
{
    char *src = path_from_u16(fileName);
    char dir[2200], dst[2600];
    struct stat st;
    if (!src || stat(src, &st) != 0 || !S_ISREG(st.st_mode)) {
        free(src);
        return R_FILE_NOT_FOUND;
    }
    LOCK();
    int32_t r = R_SUCCESS;
    if (config_folder(type, dir, sizeof dir) != 0) {
        r = R_PATH_NOT_FOUND;
        goto out;
    }
    snprintf(dst, sizeof dst, "%s/%s", dir, base_name(src));
    if (copy_file(src, dst) != 0) {
        r = R_WRITE_FAIL;
        goto out;
    }
    for (int i = 0; i < nconfigs; i++)     /* the file replaces a record it was installed as before */
        if (configs[i].type == type && configs[i].file && !strcmp(configs[i].file, dst)) {
            free(configs[i].bytes);
            free(configs[i].file);
            configs[i] = configs[--nconfigs];
            break;
        }
    ConfigRec rec;
    ConfigRec *added = NULL;
    if (config_from_file(type, dst, &rec) != 0 || !(added = config_add(&rec))) {
        r = R_FILE_NOT_FOUND;
        goto out;
    }
    if (recordRef)
        *recordRef = added->ref;
    char *name = config_display_name(added);
    name_out(newDisplayName, name);
    free(name);
out:
    UNLOCK();
    free(src);
    return r;
}

STUB_EXPORT int32_t CloneConfigRecord(int32_t type, uint64_t refToClone, uint64_t *recordRef, wchar16 *newDisplayName)
{
    LOCK();
    ConfigRec *src = config_find(type, refToClone);
    if (!src) {
        UNLOCK();
        return R_NO_CONFIG_RECORD;
    }
    char *baseNameStr = config_display_name(src);
    char name[300], file[320], dir[2200], path[2600];
    const char *ext = src->file ? strrchr(base_name(src->file), '.') : NULL;
    config_folder(type, dir, sizeof dir);
    for (int k = 2;; k++) {       /* the first "<name> <k>" no record or file uses yet */
        snprintf(name, sizeof name, "%s %d", baseNameStr ? baseNameStr : "", k);
        snprintf(file, sizeof file, "%s%s", name, ext ? ext : ".xml");
        for (char *q = file; *q; q++)
            if (*q == '/' || *q == '\\')
                *q = '_';
        snprintf(path, sizeof path, "%s/%s", dir, file);
        struct stat st;
        int used = stat(path, &st) == 0;
        for (int i = 0; !used && i < nconfigs; i++) {
            char *n = configs[i].type == type ? config_display_name(&configs[i]) : NULL;
            used = n && !strcmp(n, name);
            free(n);
        }
        if (!used)
            break;
    }
    free(baseNameStr);
    ConfigRec rec;
    memset(&rec, 0, sizeof rec);
    rec.type = type;
    rec.ref = nextRef++;
    rec.file = str_dup(path);
    int32_t s1 = 0, s2 = 0;
    uint8_t *b1 = rec_with_string(src->bytes, src->size, "DisplayName", name, &s1);
    rec.bytes = b1 ? rec_with_string(b1, s1, "CurrentFilePath", file, &s2) : NULL;
    rec.size = s2;
    free(b1);
    ConfigRec *added = rec.bytes ? config_add(&rec) : NULL;
    if (!added || config_save(added, path) != 0) {
        UNLOCK();
        return added ? R_WRITE_FAIL : R_OUT_OF_MEMORY;
    }
    if (recordRef)
        *recordRef = added->ref;
    name_out(newDisplayName, name);
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t SaveConfigRecordToFile(int32_t type, uint64_t recordRef, const wchar16 *fileName)
{
    char *path = path_from_u16(fileName);
    LOCK();
    ConfigRec *rec = config_find(type, recordRef);
    int32_t r = R_SUCCESS;
    if (!rec)
        r = R_NO_CONFIG_RECORD;
    else if (!path || config_save(rec, path) != 0)
        r = R_WRITE_FAIL;
    else if (!rec->file || strcmp(rec->file, path)) {
        free(rec->file);
        rec->file = str_dup(path);
    }
    UNLOCK();
    free(path);
    return r;
}

STUB_EXPORT int32_t DeleteConfigRecord(int32_t type, uint64_t recordRef)
{
    LOCK();
    ConfigRec *rec = config_find(type, recordRef);
    if (!rec) {
        UNLOCK();
        return R_NO_CONFIG_RECORD;
    }
    char dir[2200];
    if (rec->file && config_folder(type, dir, sizeof dir) == 0 && !strncmp(rec->file, dir, strlen(dir)))
        unlink(rec->file);          /* only the stand-in's own copy in its config folder */
    if (defaultConfig[type & 7] == recordRef) {
        char key[40];
        defaultConfig[type & 7] = 0;
        default_key(type, key, sizeof key);
        setting_set(key, "");
    }
    free(rec->bytes);
    free(rec->file);
    *rec = configs[--nconfigs];
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t SetConfigRecordProps(int32_t type, uint64_t recordRef, const uint8_t *bytes, int32_t size)
{
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    LOCK();
    ConfigRec *rec = config_find(type, recordRef);
    if (!rec) {
        UNLOCK();
        return R_NO_CONFIG_RECORD;
    }
    free(rec->bytes);
    rec->bytes = mem_dup(bytes, (size_t)size);
    rec->size = rec->bytes ? size : 0;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetConfigRecordProps(int32_t type, int32_t index, uint64_t *recordRef, uint8_t *bytes, int32_t *size)
{
    if (!size)
        return R_BAD_ARG;
    LOCK();
    int k = 0;
    for (int i = 0; i < nconfigs; i++) {
        if (configs[i].type != type)
            continue;
        if (k++ == index) {
            if (recordRef)
                *recordRef = configs[i].ref;
            copy_out(configs[i].bytes, configs[i].size, bytes, size);
            UNLOCK();
            return R_SUCCESS;
        }
    }
    UNLOCK();
    *size = 0;
    return R_NO_CONFIG_RECORD;
}

STUB_EXPORT int32_t GetPCIeConfigRecordProps(const wchar16 *serial, uint64_t *recordRef, uint8_t *bytes, int32_t *size)
{
    (void)serial;
    (void)recordRef;
    (void)bytes;
    if (size)
        *size = 0;
    return R_NO_CONFIG_RECORD;   /* the simulated controller is an Ethernet one: no PCIe card records */
}

STUB_EXPORT int32_t SetActiveConfigRecord(const wchar16 *deviceID, int32_t type, uint64_t recordRef)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    LOCK();
    int32_t r = config_find(type, recordRef) ? R_SUCCESS : R_NO_CONFIG_RECORD;
    if (r == R_SUCCESS)
        sim.active[type & 7] = recordRef;
    UNLOCK();
    return r;
}

STUB_EXPORT int32_t GetActiveConfigRecordRef(int32_t type, uint64_t *recordRef)
{
    LOCK();
    uint64_t ref = defaultConfig[type & 7];
    int32_t r = ref && config_find(type, ref) ? R_SUCCESS : R_NO_CONFIG_RECORD;
    if (recordRef)
        *recordRef = r == R_SUCCESS ? ref : 0;
    UNLOCK();
    return r;
}

STUB_EXPORT int32_t SetDefaultConfigRecord(int32_t type, uint64_t recordRef)
{
    LOCK();
    ConfigRec *rec = config_find(type, recordRef);
    if (!rec) {
        UNLOCK();
        return R_NO_CONFIG_RECORD;
    }
    char key[40];
    defaultConfig[type & 7] = recordRef;
    default_key(type, key, sizeof key);
    setting_set(key, rec->file ? base_name(rec->file) : "");
    UNLOCK();
    return R_SUCCESS;
}

/* ---- jobs ---- */

static uint8_t *empty_job_record(int32_t *size)
{
    return rec_build("CalriNo.LECJob", NULL, 0, size);
}

/* The default job: its properties, kept in DefaultJob.rec beside the settings, are the ones each new
 * job starts with. */
static void default_job_path(char *out, size_t cap)
{
    snprintf(out, cap, "%s/DefaultJob.rec", baseDir);
}

static Job *default_job(void)
{
    Job *j = calloc(1, sizeof *j);
    if (!j)
        return NULL;
    char path[2200];
    size_t size = 0;
    default_job_path(path, sizeof path);
    j->cur.props = read_file(path, &size);
    j->cur.propsSize = j->cur.props ? (int32_t)size : 0;
    if (!j->cur.props)
        j->cur.props = empty_job_record(&j->cur.propsSize);
    state_copy(&j->committed, &j->cur);
    j->next = jobs;
    jobs = j;
    return j;
}

STUB_EXPORT int32_t NewJob(const wchar16 *jobName, uint64_t *jobRef)
{
    (void)jobName;
    if (!jobRef)
        return R_BAD_ARG;
    LOCK();
    Job *j = job_new();
    if (!j) {
        UNLOCK();
        return R_OUT_OF_MEMORY;
    }
    Job *d = job_find(0);
    j->cur.props = d ? mem_dup(d->cur.props, (size_t)d->cur.propsSize) : NULL;
    j->cur.propsSize = j->cur.props ? d->cur.propsSize : 0;
    if (!j->cur.props)
        j->cur.props = empty_job_record(&j->cur.propsSize);
    state_copy(&j->committed, &j->cur);
    *jobRef = j->ref;
    UNLOCK();
    return R_SUCCESS;
}

/*
 * Job file (the stand-in's own container, built on LECJobFileHeader): ushort magic 49374, ushort
 * record count, int table offset 8; then one JumpTable (offset, size) per record; record 0 is the
 * job property bytes, each further record one object:
 *   int objID, int selected, int invalidFlags, 6 doubles matrix,
 *   int propsSize, props, int vectorsSize, vectors,
 *   int listCount, per list { int type, int outlineSize, outline, int fillSize, fill },
 *   int pixelsSize, pixels, int width, int height, int stride, int xdpi, int ydpi.
 */
static int obj_to_bytes(bytebuf *b, const Obj *o)
{
    int r = bb_i32(b, o->objID) | bb_i32(b, o->selected) | bb_i32(b, o->invalidFlags) |
            bb_put(b, o->matrix, sizeof o->matrix) | bb_i32(b, o->propsSize) | bb_put(b, o->props, (size_t)o->propsSize) |
            bb_i32(b, o->vectorsSize) | bb_put(b, o->vectors, (size_t)o->vectorsSize) | bb_i32(b, o->nlists);
    for (int i = 0; i < o->nlists; i++)
        r |= bb_i32(b, o->lists[i].type) | bb_i32(b, o->lists[i].outlineSize) |
             bb_put(b, o->lists[i].outline, (size_t)o->lists[i].outlineSize) | bb_i32(b, o->lists[i].fillSize) |
             bb_put(b, o->lists[i].fill, (size_t)o->lists[i].fillSize);
    r |= bb_i32(b, o->pixelsSize) | bb_put(b, o->pixels, (size_t)o->pixelsSize) | bb_i32(b, o->width) |
         bb_i32(b, o->height) | bb_i32(b, o->stride) | bb_i32(b, o->xdpi) | bb_i32(b, o->ydpi);
    return r;
}

typedef struct {
    const uint8_t *p;
    size_t left;
    int bad;
} Reader;

static int32_t rd_i32(Reader *r)
{
    int32_t v = 0;
    if (r->left < 4) {
        r->bad = 1;
        return 0;
    }
    memcpy(&v, r->p, 4);
    r->p += 4;
    r->left -= 4;
    return v;
}

static uint8_t *rd_bytes(Reader *r, int32_t n)
{
    if (n < 0 || (size_t)n > r->left) {
        r->bad = 1;
        return NULL;
    }
    uint8_t *d = mem_dup(r->p, (size_t)n);
    r->p += n;
    r->left -= (size_t)n;
    return d;
}

static int obj_from_bytes(Reader *r, Obj *o)
{
    memset(o, 0, sizeof *o);
    o->objID = rd_i32(r);
    o->selected = rd_i32(r);
    o->invalidFlags = rd_i32(r);
    if (r->left < sizeof o->matrix)
        return -1;
    memcpy(o->matrix, r->p, sizeof o->matrix);
    r->p += sizeof o->matrix;
    r->left -= sizeof o->matrix;
    o->propsSize = rd_i32(r);
    o->props = rd_bytes(r, o->propsSize);
    o->vectorsSize = rd_i32(r);
    o->vectors = rd_bytes(r, o->vectorsSize);
    o->nlists = rd_i32(r);
    if (r->bad || o->nlists < 0 || (size_t)o->nlists > r->left)
        return -1;
    o->lists = o->nlists ? calloc((size_t)o->nlists, sizeof(VList)) : NULL;
    for (int i = 0; o->lists && i < o->nlists; i++) {
        o->lists[i].type = rd_i32(r);
        o->lists[i].outlineSize = rd_i32(r);
        o->lists[i].outline = rd_bytes(r, o->lists[i].outlineSize);
        o->lists[i].fillSize = rd_i32(r);
        o->lists[i].fill = rd_bytes(r, o->lists[i].fillSize);
    }
    o->pixelsSize = rd_i32(r);
    o->pixels = rd_bytes(r, o->pixelsSize);
    o->width = rd_i32(r);
    o->height = rd_i32(r);
    o->stride = rd_i32(r);
    o->xdpi = rd_i32(r);
    o->ydpi = rd_i32(r);
    o->ref = nextRef++;
    return r->bad ? -1 : 0;
}

STUB_EXPORT int32_t LoadJobFromFile(const wchar16 *fileName, uint64_t *jobRef)
{
    char *path = path_from_u16(fileName);
    size_t size = 0;
    uint8_t *data = path ? read_file(path, &size) : NULL;
    free(path);
    if (!data)
        return R_FILE_NOT_FOUND;
    if (!jobRef) {
        free(data);
        return R_BAD_ARG;
    }
    uint16_t magic = 0, count = 0;
    int32_t table = 0;
    if (size >= 8) {
        memcpy(&magic, data, 2);
        memcpy(&count, data + 2, 2);
        memcpy(&table, data + 4, 4);
    }
    if (size < 8 || magic != JOB_FILE_MAGIC || count < 1 || table < 8 || (size_t)table + (size_t)count * JUMP_SIZE > size) {
        free(data);
        return R_JOB_FILE_FORMAT;
    }
    LOCK();
    Job *j = job_new();
    int bad = !j;
    for (int i = 0; !bad && i < count; i++) {
        int32_t off, len;
        memcpy(&off, data + table + i * JUMP_SIZE, 4);
        memcpy(&len, data + table + i * JUMP_SIZE + 4, 4);
        if (off < 0 || len < 0 || (size_t)off + (size_t)len > size) {
            bad = 1;
            break;
        }
        if (i == 0) {
            j->cur.props = mem_dup(data + off, (size_t)len);
            j->cur.propsSize = j->cur.props ? len : 0;
            continue;
        }
        Obj *o = obj_append(j);
        Reader rd = {data + off, (size_t)len, 0};
        if (!o || obj_from_bytes(&rd, o) != 0)
            bad = 1;
    }
    free(data);
    if (bad) {
        if (j) {
            jobs = j->next;
            job_free(j);
        }
        UNLOCK();
        return R_JOB_FILE_FORMAT;
    }
    if (!j->cur.props)
        j->cur.props = empty_job_record(&j->cur.propsSize);
    state_copy(&j->committed, &j->cur);
    *jobRef = j->ref;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t SaveJobToFile(uint64_t jobRef, const wchar16 *fileName, int32_t destination)
{
    char *name = path_from_u16(fileName);
    char path[4096];
    if (!name || !*name) {
        free(name);
        return R_BAD_ARG;
    }
    LOCK();
    Job *j = job_find(jobRef);
    if (!j) {
        UNLOCK();
        free(name);
        return R_NO_JOB;
    }
    char dir[2200];
    if (name[0] != '/' && !strchr(name, '/') && destination > 0 && folder_path(destination, dir, sizeof dir) == 0)
        snprintf(path, sizeof path, "%s/%s", dir, name);   /* a bare name goes to the destination folder */
    else
        snprintf(path, sizeof path, "%s", name);
    free(name);
    bytebuf body = {0}, out = {0};
    int32_t n = 1 + j->cur.nobjs;
    int32_t *offs = calloc((size_t)n, sizeof(int32_t) * 2);
    int err = !offs;
    int32_t dataStart = 8 + n * JUMP_SIZE;
    if (!err) {
        offs[0] = dataStart;
        offs[1] = j->cur.propsSize;
        err |= bb_put(&body, j->cur.props, (size_t)j->cur.propsSize);
        for (int i = 0; !err && i < j->cur.nobjs; i++) {
            size_t before = body.len;
            err |= obj_to_bytes(&body, &j->cur.objs[i]);
            offs[(i + 1) * 2] = dataStart + (int32_t)before;
            offs[(i + 1) * 2 + 1] = (int32_t)(body.len - before);
        }
    }
    UNLOCK();
    uint16_t magic = JOB_FILE_MAGIC, count = (uint16_t)n;
    int32_t table = 8;
    if (!err)
        err |= bb_put(&out, &magic, 2) | bb_put(&out, &count, 2) | bb_i32(&out, table) |
               bb_put(&out, offs, (size_t)n * 8) | bb_put(&out, body.data, body.len);
    int32_t r = R_SUCCESS;
    if (err) {
        r = R_OUT_OF_MEMORY;
    } else {
        FILE *f = fopen(path, "wb");
        if (!f)
            r = R_FILE_CREATION;
        else if (fwrite(out.data, 1, out.len, f) != out.len || fclose(f) != 0)
            r = R_WRITE_FAIL;
        else
            f = NULL;
        if (f)
            fclose(f);
    }
    free(offs);
    free(body.data);
    free(out.data);
    return r;
}

STUB_EXPORT int32_t CloseJob(uint64_t jobRef)
{
    LOCK();
    for (Job **pp = &jobs; *pp; pp = &(*pp)->next)
        if ((*pp)->ref == jobRef) {
            Job *j = *pp;
            *pp = j->next;
            job_free(j);
            UNLOCK();
            return R_SUCCESS;
        }
    UNLOCK();
    return R_NO_JOB;
}

static void raise_action(uint64_t jobRef, int32_t undo, int32_t redo)
{
    ActionEventCb f;
    LOCK();
    f = cb.action;
    UNLOCK();
    if (f)
        f(jobRef, undo, redo);
}

STUB_EXPORT int32_t SetJobProps(uint64_t jobRef, const uint8_t *bytes, int32_t size, int32_t action, uint8_t invalidateObjects)
{
    (void)invalidateObjects;
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    if (!j) {
        UNLOCK();
        return R_NO_JOB;
    }
    if (size > 0) {
        uint8_t *p = mem_dup(bytes, (size_t)size);
        if (!p) {
            UNLOCK();
            return R_OUT_OF_MEMORY;
        }
        free(j->cur.props);
        j->cur.props = p;
        j->cur.propsSize = size;
        if (jobRef == 0) {              /* the default job is kept for the next runs */
            char path[2200];
            default_job_path(path, sizeof path);
            mkdirs(baseDir);
            FILE *f = fopen(path, "wb");
            if (f) {
                fwrite(p, 1, (size_t)size, f);
                fclose(f);
            }
        }
    }
    int record = action != URS_NONE && action != URS_ZOOM && action != URS_PAN && action != URS_SAVEDEFAULTS &&
                 action != URS_FORCEEVENT && !state_eq(&j->cur, &j->committed);
    int32_t undo = URS_NONE, redo = URS_NONE;
    if (record) {
        j->committed.label = action;
        stack_push(j->undo, &j->nundo, &j->committed);
        for (int i = 0; i < j->nredo; i++)
            state_free(&j->redo[i]);
        j->nredo = 0;
    } else {
        state_free(&j->committed);
    }
    state_copy(&j->committed, &j->cur);
    action_labels(j, &undo, &redo);
    UNLOCK();
    if (record)
        raise_action(jobRef, undo, redo);
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetJobProps(uint64_t jobRef, uint8_t *bytes, int32_t *size)
{
    if (!size)
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    int32_t r = j ? copy_out(j->cur.props, j->cur.propsSize, bytes, size) : R_NO_JOB;
    UNLOCK();
    return r;
}

STUB_EXPORT int32_t GetObjectCount(uint64_t jobRef, int32_t *count)
{
    LOCK();
    Job *j = job_find(jobRef);
    if (j && count)
        *count = j->cur.nobjs;
    UNLOCK();
    return j ? R_SUCCESS : R_NO_JOB;
}

static int32_t undo_redo(uint64_t jobRef, int redoing)
{
    LOCK();
    Job *j = job_find(jobRef);
    if (!j) {
        UNLOCK();
        return R_NO_JOB;
    }
    State *from = redoing ? j->redo : j->undo, *to = redoing ? j->undo : j->redo;
    int *nfrom = redoing ? &j->nredo : &j->nundo, *nto = redoing ? &j->nundo : &j->nredo;
    if (*nfrom == 0) {
        UNLOCK();
        return R_NOT_AVAILABLE;
    }
    State target = from[--*nfrom];
    State here;
    state_copy(&here, &j->cur);
    here.label = target.label;
    stack_push(to, nto, &here);
    state_free(&j->cur);
    j->cur = target;
    j->cur.label = 0;
    state_free(&j->committed);
    state_copy(&j->committed, &j->cur);
    int32_t undo, redo;
    action_labels(j, &undo, &redo);
    UNLOCK();
    raise_action(jobRef, undo, redo);
    return R_SUCCESS;
}

STUB_EXPORT int32_t Undo(uint64_t jobRef)
{
    return undo_redo(jobRef, 0);
}

STUB_EXPORT int32_t Redo(uint64_t jobRef)
{
    return undo_redo(jobRef, 1);
}

STUB_EXPORT void UIExecutionArmed(uint64_t jobRef, uint8_t armed)
{
    LOCK();
    Job *j = job_find(jobRef);
    if (j)
        j->armed = armed ? 1 : 0;
    UNLOCK();
}

/* ---- the outline the engine builds for a mark (see the header) ---- */

#define OBJ_ID_BITMAP 3          /* NativeObjID.ot_Bitmap (OID_BITMAP) */
#define OBJ_ID_POLYLINE 0        /* NativeObjID.ot_Polyline */
#define OBJ_ID_VECTOR 4          /* ot_Vector */
#define OBJ_ID_DRILL 5           /* ot_Drill (MO_NEWPOINT) */
#define OBJ_ID_LINE 6            /* ot_Line */
#define OBJ_ID_POLYGON 7         /* ot_Polygon: polygon, ellipse or arc */
#define OBJ_ID_RECT 8            /* ot_Rect */
#define OBJ_ID_ROUNDEDRECT 9     /* ot_RoundedRect */
#define OBJ_ID_SPIRAL 10         /* ot_Spiral */
#define OBJ_ID_UI 103            /* ot_UI: LECUI, the Show Message step */
#define OBJ_ID_WINCESHELL 104    /* ot_WinCEShell: LECWinCEShell, the Run Application step */
#define MO_NEWRUNAPPLICATION 121
#define MO_NEWSHOWMESSAGE 122
#define SHAPE_SIZE 10000.0       /* a shape's extent before its transformation, in world units (1000 a mm) */

/* WinLaseOpcodes (CalriNo.LECCommonLib's WinLaseOpcodes.cs) of the vectors given and of the lists handed back */
#define OP_JUMP_ABS 0
#define OP_LASER_ON 1
#define OP_LONG_DELAY 2
#define OP_MARK_ABS 3            /* a line alone in its vector */
#define OP_POLA_ABS 4            /* a vector's first, middle and last line */
#define OP_POLB_ABS 5
#define OP_POLC_ABS 6
#define OP_SET_PEN 7
#define OP_JUMP_FIRE 22          /* a point: a jump that fires at its target */
#define OP_BOUNDING_BOX 1000     /* SVG_OP_BOUNDING_BOX.._3 (BR_Left_Bottom..): the corners drawingutils.GetBoundingRectF reads */
#define OP_LSW_RECT 1098         /* the frame corners: LSW_RECT left top, LSW_RECT_RIGHT right top, */
#define OP_LSW_RECT_RIGHT 1099   /* RECT left bottom, RECT_RIGHT right bottom (GetBoundingSegments) */
#define OP_RECT 1102
#define OP_RECT_RIGHT 1103
#define OP_POLY_POINTS 1112      /* a polygon's or spiral's centre */

typedef struct {
    float *f;
    int n, cap;
} FList;

static void fl_add(FList *l, int op, double x, double y)
{
    if (l->n + 3 > l->cap) {
        int cap = l->cap ? l->cap * 2 : 96;
        float *f = realloc(l->f, sizeof(float) * (size_t)cap);
        if (!f)
            return;
        l->f = f;
        l->cap = cap;
    }
    l->f[l->n++] = (float)op;
    l->f[l->n++] = (float)x;
    l->f[l->n++] = (float)y;
}

static int op_has_point(int op)
{
    return (op >= OP_JUMP_ABS && op <= OP_POLC_ABS && op != OP_LASER_ON && op != OP_LONG_DELAY) || op == OP_JUMP_FIRE ||
           op == OP_POLY_POINTS;
}

/* the extents and frame the engine puts before the vectors it hands back */
static int op_is_frame(int op)
{
    return (op >= OP_BOUNDING_BOX && op <= OP_BOUNDING_BOX + 3) || op == OP_LSW_RECT || op == OP_LSW_RECT_RIGHT ||
           op == OP_RECT || op == OP_RECT_RIGHT;
}

static int obj_is_shape(int32_t objID)
{
    return objID >= OBJ_ID_DRILL && objID <= OBJ_ID_SPIRAL;
}

/* A number the managed class writes for the object itself ('i' int, 'f' float, 'd' double), or def. */
static double prop_num(const RecProp *p, int n, const char *name, char kind, double def)
{
    for (int i = 0; i < n; i++) {
        if (p[i].structName[0] || strcmp(p[i].propName, name) || p[i].size < (kind == 'd' ? 8 : 4))
            continue;
        int32_t iv;
        float fv;
        double dv;
        memcpy(kind == 'i' ? (void *)&iv : kind == 'f' ? (void *)&fv : (void *)&dv, p[i].data, kind == 'd' ? 8 : 4);
        return kind == 'i' ? iv : kind == 'f' ? fv : dv;
    }
    return def;
}

/* The shape's points about the origin from its properties (with the managed classes' defaults):
 * a line, a box with its corners rounded (RadiusPercent of the half side, or CornerRadiusRWU), a
 * polygon of NumSides on a circle (an arc from StartAngle to EndAngle when they differ), a spiral,
 * a point. A path starts with a jump; its lines follow by their role: a lone line, or a first, middle and last. */
static void shape_points(const Obj *o, FList *l)
{
    char type[101];
    RecProp *p = NULL;
    int n = rec_parse(o->props, o->propsSize, type, &p), first = l->n;
    double h = SHAPE_SIZE / 2, r, a;
    if (n < 0)
        n = 0;
    switch (o->objID) {
    case OBJ_ID_DRILL:
        fl_add(l, OP_JUMP_FIRE, 0, 0);
        free(p);
        return;
    case OBJ_ID_LINE:
        fl_add(l, 0, -h, 0);
        fl_add(l, 0, h, 0);
        break;
    case OBJ_ID_RECT:
    case OBJ_ID_ROUNDEDRECT: {
        int segs = (int)prop_num(p, n, "SegmentCount", 'i', 5);
        r = o->objID == OBJ_ID_RECT ? h * prop_num(p, n, "RadiusPercent", 'i', 0) / 100
                                    : prop_num(p, n, "CornerRadiusRWU", 'f', 2500);
        r = r > h ? h : r;
        if (r <= 0)
            segs = 0;
        for (int c = 0; c <= 4; c++)     /* corners from the right bottom, counter-clockwise, and back */
            for (int k = 0; k <= (c < 4 ? segs : 0); k++) {
                a = (90.0 * (c % 4) - 90 + (segs ? 90.0 * k / segs : 0)) * M_PI / 180;
                fl_add(l, 0, (c % 4 < 2 ? h - r : r - h) + r * cos(a), (c % 4 == 1 || c % 4 == 2 ? h - r : r - h) + r * sin(a));
            }
        break;
    }
    case OBJ_ID_POLYGON: {
        int sides = (int)prop_num(p, n, "NumSides", 'i', 100);
        double from = prop_num(p, n, "StartAngle", 'i', 0), to = prop_num(p, n, "EndAngle", 'i', 0);
        double span = from < to ? to - from : 360;
        for (int k = 0; k <= sides; k++) {
            a = (from + span * k / (sides > 0 ? sides : 1)) * M_PI / 180;
            fl_add(l, 0, h * cos(a), h * sin(a));
        }
        break;
    }
    case OBJ_ID_SPIRAL: {
        int segs = (int)prop_num(p, n, "SegmentsPerRev", 'i', 10);
        int total = (int)(prop_num(p, n, "NumRotations", 'd', 4) * segs);
        for (int k = 0; k <= total; k++) {
            a = 2 * M_PI * k / (segs > 0 ? segs : 1);
            fl_add(l, 0, h * k / (total > 0 ? total : 1) * cos(a), h * k / (total > 0 ? total : 1) * sin(a));
        }
        break;
    }
    }
    for (int i = first; i < l->n; i += 3)
        l->f[i] = i == first ? OP_JUMP_ABS : first + 6 == l->n ? OP_MARK_ABS : i == first + 3 ? OP_POLA_ABS
                : i + 3 == l->n ? OP_POLC_ABS : OP_POLB_ABS;
    free(p);
}

/* The outline list (extents, frame corners, then the vectors) and the display list of a mark whose
 * outline the engine builds; 0 for the other kinds. Vector objects keep the vectors given (their
 * transformations are applied to them), so their extents are their points' and their display list
 * the same vectors; a shape's points and the corners of its extents take its matrix. */
static int mark_outline(const Obj *o, FList *list, FList *display)
{
    FList body = {0};
    const double *m = o->matrix;
    if (o->objID == OBJ_ID_POLYLINE || o->objID == OBJ_ID_VECTOR) {
        for (int32_t i = 0; i + 12 <= o->vectorsSize; i += 12) {
            float t[3];
            memcpy(t, o->vectors + i, 12);
            if (!op_is_frame((int)t[0]))
                fl_add(&body, (int)t[0], t[1], t[2]);
        }
    } else if (obj_is_shape(o->objID)) {
        shape_points(o, &body);
    }
    if (!body.n) {
        free(body.f);
        return 0;
    }
    double x0 = 0, y0 = 0, x1 = 0, y1 = 0, cx = 0, cy = 0;
    int any = 0;
    for (int i = 0; i < body.n; i += 3)
        if (op_has_point((int)body.f[i])) {
            float x = body.f[i + 1], y = body.f[i + 2];
            x0 = any && x0 < x ? x0 : x;
            x1 = any && x1 > x ? x1 : x;
            y0 = any && y0 < y ? y0 : y;
            y1 = any && y1 > y ? y1 : y;
            any = 1;
            body.f[i + 1] = (float)(m[0] * x + m[1] * y + m[4]);
            body.f[i + 2] = (float)(m[2] * x + m[3] * y + m[5]);
        }
    const double corner[4][2] = {{x0, y0}, {x0, y1}, {x1, y1}, {x1, y0}};   /* LB, LT, RT, RB */
    const int frame[4] = {OP_RECT, OP_LSW_RECT, OP_LSW_RECT_RIGHT, OP_RECT_RIGHT};
    for (int pass = 0; pass < 2; pass++)
        for (int c = 0; c < 4; c++)
            fl_add(list, pass ? frame[c] : OP_BOUNDING_BOX + c, m[0] * corner[c][0] + m[1] * corner[c][1] + m[4],
                   m[2] * corner[c][0] + m[3] * corner[c][1] + m[5]);
    for (int i = 0; i < body.n; i += 3) {
        int op = (int)body.f[i];
        fl_add(list, op, body.f[i + 1], body.f[i + 2]);
        if (op == OP_LASER_ON)           /* a dot where the last point is */
            fl_add(display, OP_JUMP_FIRE, cx, cy);
        else
            fl_add(display, op, body.f[i + 1], body.f[i + 2]);
        if (op_has_point(op)) {
            cx = body.f[i + 1];
            cy = body.f[i + 2];
        }
    }
    free(body.f);
    return 1;
}

/* The record GetLECObjectProps hands back: the properties set (or, never set, a record with none)
 * and, for a shape, its transformation as AffineTransformArray (A, B, C, D, Xo, Yo), which LECMark
 * reads and SetLECObjectProps takes back, so a clone made from the record lands on its source. */
static uint8_t *obj_record(const Obj *o, int32_t *size)
{
    char type[101] = "CalriNo.MarkerLib.NET.LECBase";
    RecProp *p = NULL, *q;
    int n = o->propsSize ? rec_parse(o->props, o->propsSize, type, &p) : 0;
    if (n < 0 || (o->propsSize && !obj_is_shape(o->objID))) {
        free(p);
        *size = o->propsSize;
        return mem_dup(o->props, (size_t)o->propsSize);
    }
    int extra = obj_is_shape(o->objID);
    if (!(q = realloc(p, sizeof *q * (size_t)(n + 1)))) {
        free(p);
        return NULL;
    }
    memset(&q[n], 0, sizeof *q);
    strcpy(q[n].propName, "AffineTransformArray");
    q[n].data = (uint8_t *)o->matrix;
    q[n].size = sizeof o->matrix;
    uint8_t *r = rec_build(type, q, n + extra, size);
    free(q);
    return r;
}

/* A new mark's properties: one outline pass (the managed side gives it its default settings). */
static uint8_t *new_mark_record(int32_t *size)
{
    int32_t one = 1;
    RecProp pass = {"OutlinePass", "Repetitions", 0, (uint8_t *)&one, 4};
    return rec_build("CalriNo.MarkerLib.NET.LECBase", &pass, 1, size);
}

/* ---- objects ---- */

STUB_EXPORT int32_t AddLECObject(uint64_t jobRef, int32_t objID, const uint8_t *vectors, int32_t size, uint64_t *objRef,
                                 int32_t *objIndex)
{
    if (size < 0 || (size > 0 && !vectors))
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    if (!j) {
        UNLOCK();
        return R_NO_JOB;
    }
    Obj *o = obj_append(j);
    if (!o) {
        UNLOCK();
        return R_OUT_OF_MEMORY;
    }
    o->objID = objID == MO_NEWSHOWMESSAGE ? OBJ_ID_UI : objID == MO_NEWRUNAPPLICATION ? OBJ_ID_WINCESHELL : objID;
    o->vectors = mem_dup(vectors, (size_t)size);
    o->vectorsSize = o->vectors ? size : 0;
    if (objID <= OBJ_ID_SPIRAL && objID != OBJ_ID_BITMAP)
        o->props = new_mark_record(&o->propsSize);
    if (objRef)
        *objRef = o->ref;
    if (objIndex)
        *objIndex = j->cur.nobjs - 1;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t AddLECBitmapObject(uint64_t jobRef, const uint8_t *pixels, int32_t pixelSize, const uint8_t *frame,
                                       int32_t frameSize, int32_t height, int32_t width, int32_t stride, int32_t xdpi,
                                       int32_t ydpi, uint64_t *objRef, int32_t *objIndex)
{
    if (pixelSize < 0 || frameSize < 0 || (pixelSize > 0 && !pixels) || (frameSize > 0 && !frame))
        return R_BAD_ARG;
    int32_t r = AddLECObject(jobRef, OBJ_ID_BITMAP, frame, frameSize, objRef, objIndex);
    if (r != R_SUCCESS)
        return r;
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? &j->cur.objs[j->cur.nobjs - 1] : NULL;
    if (o) {
        o->pixels = mem_dup(pixels, (size_t)pixelSize);
        o->pixelsSize = o->pixels ? pixelSize : 0;
        o->height = height;
        o->width = width;
        o->stride = stride;
        o->xdpi = xdpi;
        o->ydpi = ydpi;
    }
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t DeleteLECObject(uint64_t jobRef, uint64_t objRef)
{
    LOCK();
    Job *j = job_find(jobRef);
    int i = j ? obj_index(j, objRef) : -1;
    if (i < 0) {
        UNLOCK();
        return j ? R_NO_OBJECT : R_NO_JOB;
    }
    obj_free(&j->cur.objs[i]);
    memmove(&j->cur.objs[i], &j->cur.objs[i + 1], sizeof(Obj) * (size_t)(j->cur.nobjs - i - 1));
    j->cur.nobjs--;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t TransformLECObject(uint64_t jobRef, uint64_t objRef, const uint8_t *matrix, int32_t size, int32_t mode)
{
    (void)mode;
    if (size != 48 || !matrix)
        return R_BAD_ARG;
    double m[6];
    memcpy(m, matrix, sizeof m);
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    if (o && (o->objID == OBJ_ID_POLYLINE || o->objID == OBJ_ID_VECTOR)) {   /* vectors keep the points moved */
        for (int32_t i = 0; i + 12 <= o->vectorsSize; i += 12) {
            float t[3];
            memcpy(t, o->vectors + i, 12);
            if (op_has_point((int)t[0]) || op_is_frame((int)t[0])) {
                float x = t[1];
                t[1] = (float)(m[0] * x + m[1] * t[2] + m[4]);
                t[2] = (float)(m[2] * x + m[3] * t[2] + m[5]);
                memcpy(o->vectors + i, t, 12);
            }
        }
    } else if (o) {               /* acc = m * acc; (A, B, C, D, Xo, Yo) as WLMatrix stores them */
        double *a = o->matrix, n[6];
        n[0] = m[0] * a[0] + m[1] * a[2];
        n[1] = m[0] * a[1] + m[1] * a[3];
        n[2] = m[2] * a[0] + m[3] * a[2];
        n[3] = m[2] * a[1] + m[3] * a[3];
        n[4] = m[0] * a[4] + m[1] * a[5] + m[4];
        n[5] = m[2] * a[4] + m[3] * a[5] + m[5];
        memcpy(a, n, sizeof n);
    }
    UNLOCK();
    return o ? R_SUCCESS : j ? R_NO_OBJECT : R_NO_JOB;
}

STUB_EXPORT int32_t SetLECObjectIndex(uint64_t jobRef, uint64_t objRef, int32_t index)
{
    LOCK();
    Job *j = job_find(jobRef);
    int i = j ? obj_index(j, objRef) : -1;
    if (i < 0 || index < 0 || index >= j->cur.nobjs) {
        UNLOCK();
        return !j ? R_NO_JOB : i < 0 ? R_NO_OBJECT : R_BAD_ARG;
    }
    Obj o = j->cur.objs[i];
    if (index < i)
        memmove(&j->cur.objs[index + 1], &j->cur.objs[index], sizeof(Obj) * (size_t)(i - index));
    else if (index > i)
        memmove(&j->cur.objs[i], &j->cur.objs[i + 1], sizeof(Obj) * (size_t)(index - i));
    j->cur.objs[index] = o;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetLECObjectIndex(uint64_t jobRef, uint64_t objRef, int32_t *index)
{
    LOCK();
    Job *j = job_find(jobRef);
    int i = j ? obj_index(j, objRef) : -1;
    if (i >= 0 && index)
        *index = i;
    UNLOCK();
    return i >= 0 ? R_SUCCESS : j ? R_NO_OBJECT : R_NO_JOB;
}

STUB_EXPORT int32_t SetLECObjectProps(uint64_t jobRef, uint64_t objRef, const uint8_t *bytes, int32_t size, int32_t flags)
{
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    if (!o) {
        UNLOCK();
        return j ? R_NO_OBJECT : R_NO_JOB;
    }
    char type[101];
    RecProp *rp = NULL;
    int n = rec_parse(bytes, size, type, &rp), k = n;
    while (--k >= 0 && (rp[k].size != sizeof o->matrix || strcmp(rp[k].propName, "AffineTransformArray")))
        ;
    uint8_t *p;
    if (k >= 0) {                 /* a record from GetLECObjectProps: its transformation is taken back */
        memcpy(o->matrix, rp[k].data, sizeof o->matrix);
        memmove(&rp[k], &rp[k + 1], sizeof *rp * (size_t)(n - k - 1));
        p = rec_build(type, rp, n - 1, &size);
    } else {
        p = mem_dup(bytes, (size_t)size);
    }
    free(rp);
    if (size && !p) {
        UNLOCK();
        return R_OUT_OF_MEMORY;
    }
    free(o->props);
    o->props = p;
    o->propsSize = size;
    o->invalidFlags = flags;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetLECObjectProps(uint64_t jobRef, int32_t index, uint64_t *objRef, int32_t *objID, uint8_t *bytes,
                                      int32_t *size)
{
    if (!size)
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    if (!j || index < 0 || index >= j->cur.nobjs) {
        UNLOCK();
        return j ? R_NO_OBJECT : R_NO_JOB;
    }
    Obj *o = &j->cur.objs[index];
    if (objRef)
        *objRef = o->ref;
    if (objID)
        *objID = o->objID;
    int32_t n = 0;
    uint8_t *rec = obj_record(o, &n);
    if (rec)
        copy_out(rec, n, bytes, size);
    else
        *size = 0;
    free(rec);
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t SetLECObjectSelected(uint64_t jobRef, uint64_t objRef, uint8_t selected)
{
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    if (o)
        o->selected = selected ? 1 : 0;
    UNLOCK();
    return o ? R_SUCCESS : j ? R_NO_OBJECT : R_NO_JOB;
}

STUB_EXPORT int32_t SetLECObjectVectors(uint64_t jobRef, uint64_t objRef, int32_t listType, const uint8_t *bytes, int32_t size)
{
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    if (!o) {
        UNLOCK();
        return j ? R_NO_OBJECT : R_NO_JOB;
    }
    if (listType == 0 && (o->objID == OBJ_ID_POLYLINE || o->objID == OBJ_ID_VECTOR)) {
        /* VectorlistType.Outline of a vector object (its nodes edited): its vectors, handed back as
         * mark_outline builds them, behind their extents and frame corners */
        uint8_t *v = mem_dup(bytes, (size_t)size);
        if (size > 0 && !v) {
            UNLOCK();
            return R_OUT_OF_MEMORY;
        }
        free(o->vectors);
        o->vectors = v;
        o->vectorsSize = v ? size : 0;
        UNLOCK();
        return R_SUCCESS;
    }
    VList *l = NULL;
    for (int i = 0; i < o->nlists; i++)
        if (o->lists[i].type == listType)
            l = &o->lists[i];
    if (!l) {
        VList *n = realloc(o->lists, sizeof(VList) * ((size_t)o->nlists + 1));
        if (!n) {
            UNLOCK();
            return R_OUT_OF_MEMORY;
        }
        o->lists = n;
        l = &n[o->nlists++];
        memset(l, 0, sizeof *l);
        l->type = listType;
    }
    free(l->outline);
    l->outline = mem_dup(bytes, (size_t)size);
    l->outlineSize = l->outline ? size : 0;
    UNLOCK();
    return R_SUCCESS;
}

/* The lists set for listType; else, for the outline of a mark whose outline the engine builds, that
 * outline and its display list (mark_outline); else the vectors the object was added with. */
STUB_EXPORT int32_t GetLECObjectVectors(uint64_t jobRef, uint64_t objRef, int32_t listType, uint8_t *list, int32_t *listSize,
                                        uint8_t *display, int32_t *displaySize)
{
    if (!listSize || !displaySize)
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    if (!o) {
        UNLOCK();
        return j ? R_NO_OBJECT : R_NO_JOB;
    }
    const uint8_t *a = o->vectors, *b = NULL;
    int32_t an = o->vectorsSize, bn = 0, set = 0;
    for (int i = 0; i < o->nlists; i++)
        if (o->lists[i].type == listType) {
            a = o->lists[i].outline;
            an = o->lists[i].outlineSize;
            b = o->lists[i].fill;
            bn = o->lists[i].fillSize;
            set = 1;
        }
    FList l = {0}, d = {0};
    if (!set && listType == 0 && mark_outline(o, &l, &d)) {    /* VectorlistType.Outline */
        a = (const uint8_t *)l.f;
        an = l.n * 4;
        b = (const uint8_t *)d.f;
        bn = d.n * 4;
    }
    copy_out(a, an, list, listSize);
    copy_out(b, bn, display, displaySize);
    free(l.f);
    free(d.f);
    UNLOCK();
    return R_SUCCESS;
}

/* Pixels as rows of stride bytes: the width reported is the stride, so width * height bytes. */
STUB_EXPORT int32_t GetLECObjectPixels(uint64_t jobRef, uint64_t objRef, uint8_t *pixels, int32_t *width, int32_t *height)
{
    if (!width || !height)
        return R_BAD_ARG;
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    if (!o) {
        UNLOCK();
        return j ? R_NO_OBJECT : R_NO_JOB;
    }
    /* rows go back packed, width bytes each (objutils.SetPixelData), without the stride's padding */
    int32_t w = o->width, h = o->height, stride = o->stride >= o->width ? o->stride : o->width;
    if (o->pixelsSize < w || w <= 0 || h <= 0) {
        w = h = 0;
    } else if ((int64_t)stride * (h - 1) + w > o->pixelsSize) {
        h = (o->pixelsSize - w) / stride + 1;
    }
    if (pixels && (int64_t)*width * *height >= (int64_t)w * h && w * h > 0)
        for (int32_t y = 0; y < h; y++)
            memcpy(pixels + (size_t)y * w, o->pixels + (size_t)y * stride, (size_t)w);
    *width = w;
    *height = h;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t ApplyLECObjectFormatting(uint64_t jobRef, uint64_t objRef)
{
    LOCK();
    Job *j = job_find(jobRef);
    Obj *o = j ? obj_find(j, objRef) : NULL;
    UNLOCK();
    return o ? R_SUCCESS : j ? R_NO_OBJECT : R_NO_JOB;
}

/* ---- barcode strings: the rules LECLibrary.GetBarcodeErrorText states (BarcodeType, CalriNo.LECDefinitions' EnumDefs.cs) ---- */
#define BC_CODE39 8
#define BC_CODABAR 9
#define BC_CODE93 10
#define BC_CODE39EXT 19
#define BC_CODE9OF5 20
#define BC_RSS14LIMITED 27

/* 1 if the UTF-16 unit c may stand in a string of the type; types whose set the messages do not state take any */
static int barcode_char_ok(int32_t codeType, uint16_t c)
{
    switch (codeType) {
    case BC_CODE39:
        return c < 128 && c && strchr("1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ-.*$/+%", c);
    case BC_CODE93:
        return c >= 32 && c <= 127;
    case BC_CODE9OF5:
    case BC_RSS14LIMITED:
        return c >= '0' && c <= '9';
    case BC_CODABAR:
        return c < 128 && c && strchr("0123456789-$:/.+ABDC", c);
    default:
        return 1;
    }
}

/* 1 if a string of n units has a length the type allows */
static int barcode_length_ok(int32_t codeType, int32_t n)
{
    switch (codeType) {
    case BC_CODE39:
    case BC_CODABAR:
    case BC_CODE93:
    case BC_CODE9OF5:
        return n >= 1 && n <= 100;
    case BC_CODE39EXT:
        return n >= 1 && n <= 2999;
    case BC_RSS14LIMITED:
        return n == 7 || n == 8 || n == 12 || n == 13;
    default:
        return 1;
    }
}

STUB_EXPORT int32_t ValidateLECBarcodeString(const uint8_t *bytes, int32_t size, int32_t codeType, int32_t qrMode,
                                             int32_t code39Type, int32_t code128Subset, uint16_t *illegalChar)
{
    (void)qrMode;
    (void)code39Type;
    (void)code128Subset;
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    if (illegalChar)
        *illegalChar = 0;
    int32_t n = size / 2;
    for (int32_t i = 0; i < n; i++) {
        uint16_t c = (uint16_t)(bytes[2 * i] | bytes[2 * i + 1] << 8);
        if (!barcode_char_ok(codeType, c)) {
            if (illegalChar)
                *illegalChar = c;
            return R_BAD_CHARSET;
        }
    }
    return barcode_length_ok(codeType, n) ? R_SUCCESS : R_BAD_MIN;
}

/* ---- execution ---- */

static Run *run_new(int kind, const wchar16 *deviceID)
{
    Run *r = calloc(1, sizeof *r);
    if (!r)
        return NULL;
    r->kind = kind;
    size_t n = u16len(deviceID);
    if (n > 63)
        n = 63;
    if (deviceID)
        memcpy(r->deviceID, deviceID, n * 2);
    return r;
}

/* The objects of a run in job order of the refs given, with their indexes in the job. */
static int32_t run_objects(Run *r, uint64_t jobRef, const uint64_t *objRefs, int32_t count)
{
    Job *j = job_find(jobRef);
    if (!j)
        return R_NO_JOB;
    if (count < 0 || (count > 0 && !objRefs))
        return R_BAD_ARG;
    r->jobRef = jobRef;
    r->objRefs = calloc((size_t)(count ? count : 1), sizeof(uint64_t));
    r->objIndex = calloc((size_t)(count ? count : 1), sizeof(int32_t));
    if (!r->objRefs || !r->objIndex)
        return R_OUT_OF_MEMORY;
    for (int i = 0; i < count; i++) {
        int k = obj_index(j, objRefs[i]);
        if (k < 0)
            return R_NO_OBJECT;
        r->objRefs[i] = objRefs[i];
        r->objIndex[i] = k;
    }
    r->count = count;
    return R_SUCCESS;
}

STUB_EXPORT int32_t ExecuteObjects(const wchar16 *deviceID, uint64_t jobRef, const uint64_t *objRefs, int32_t count,
                                   uint8_t maskWaitIO, uint8_t repeat)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    Run *r = run_new(0, deviceID);
    if (!r)
        return R_OUT_OF_MEMORY;
    r->maskWaitIO = maskWaitIO ? 1 : 0;
    r->repeat = repeat ? 1 : 0;
    LOCK();
    int32_t res = run_objects(r, jobRef, objRefs, count);
    if (res == R_SUCCESS) {
        res = run_start(r);
    } else {
        free(r->objRefs);
        free(r->objIndex);
        free(r);
    }
    UNLOCK();
    return res;
}

STUB_EXPORT int32_t ExecutePreview(const wchar16 *deviceID, int32_t fieldSize, uint64_t jobRef, int32_t speed,
                                   int32_t mode, const uint64_t *objRefs, int32_t count)
{
    (void)fieldSize;
    (void)speed;
    (void)mode;
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    Run *r = run_new(1, deviceID);
    if (!r)
        return R_OUT_OF_MEMORY;
    LOCK();
    int32_t res = run_objects(r, jobRef, objRefs, count);
    if (res == R_SUCCESS) {
        static const double identity[6] = {1, 0, 0, 1, 0, 0};
        memcpy(previewMatrix, identity, sizeof identity);
        res = run_start(r);
    } else {
        free(r->objRefs);
        free(r->objIndex);
        free(r);
    }
    UNLOCK();
    return res;
}

STUB_EXPORT int32_t ExecuteMotion(const wchar16 *deviceID, const wchar16 *motionName, int32_t axis, const uint8_t *bytes,
                                  int32_t size)
{
    if (!sim_is(deviceID))
        return R_DEVICE_NOT_FOUND;
    if (size < 0 || (size > 0 && !bytes))
        return R_BAD_ARG;
    Run *r = run_new(2, deviceID);
    if (!r)
        return R_OUT_OF_MEMORY;
    size_t n = u16len(motionName);
    if (n > 127)
        n = 127;
    if (motionName)
        memcpy(r->motionName, motionName, n * 2);
    r->axis = axis;
    /* the axes end where the command sends them */
    char type[101];
    RecProp *p = NULL;
    int np = rec_parse(bytes, size, type, &p);
    for (int i = 0; i < np; i++) {
        if (p[i].size == 8 && !strcmp(p[i].propName, "X"))
            memcpy(&r->x, p[i].data, 8);
        else if (p[i].size == 8 && !strcmp(p[i].propName, "Y"))
            memcpy(&r->y, p[i].data, 8);
    }
    free(p);
    LOCK();
    int32_t res = run_start(r);
    UNLOCK();
    return res;
}

static int32_t abort_run(int kind)
{
    LOCK();
    if (running) {
        abortRequested = 1;
        pthread_cond_broadcast(&runCond);
    }
    (void)kind;
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t AbortJob(void)
{
    return abort_run(0);
}

STUB_EXPORT int32_t AbortPreview(void)
{
    return abort_run(1);
}

STUB_EXPORT int32_t TransformPreview(int32_t speed, int32_t mode, const uint8_t *matrix, int32_t size)
{
    (void)speed;
    (void)mode;
    if (size != 48 || !matrix)
        return R_BAD_ARG;
    double m[6], *a = previewMatrix, n[6];
    memcpy(m, matrix, sizeof m);
    LOCK();
    n[0] = m[0] * a[0] + m[1] * a[2];
    n[1] = m[0] * a[1] + m[1] * a[3];
    n[2] = m[2] * a[0] + m[3] * a[2];
    n[3] = m[2] * a[1] + m[3] * a[3];
    n[4] = m[0] * a[4] + m[1] * a[5] + m[4];
    n[5] = m[2] * a[4] + m[3] * a[5] + m[5];
    memcpy(previewMatrix, n, sizeof n);
    UNLOCK();
    return R_SUCCESS;
}

STUB_EXPORT int32_t GetPreviewTransform(uint8_t *bytes, int32_t *size)
{
    if (!size)
        return R_BAD_ARG;
    LOCK();
    copy_out((const uint8_t *)previewMatrix, 48, bytes, size);
    UNLOCK();
    return R_SUCCESS;
}

/* ======================================================================================== */
/* Remote API service: the program's own remote-API server, which a host PC or PLC drives    */
/* ======================================================================================== */
/*
 * The engine raises OnRemoteAPIEvent (MarkerLib.NET's LECLibrary.cs, handled by CalriNo.WinLase's MainForm and
 * MarkerLib.NET's JobContainer.cs) from what a host sends it. The stand-in listens on 127.0.0.1, on the port in
 * $MRKLIB_REMOTE_API_SERVICE_PORT (no service when it is unset or the licence lacks lf_REMOTEAPI_PC, as
 * it always does here), one host at a time. A host sends the
 * remote-API lines the controller takes ("<APICommands number>[,<argument>]", CalriNo.LECCommonLib's APICommands.cs) and
 * gets one line back per line: the LECResponse number of the result. What each line raises:
 *   host connects / disconnects        SERVICE_STARTED / SERVICE_STOPPED
 *   2 TakeHostControl / 3 Release...    SERVICE_LOCKED / SERVICE_UNLOCKED
 *   225 NewJob,<name>                   a new job in the engine, NEW_FILE_WITH_BUFFER (job, name)
 *   222/230 LoadNetworkJob(Ex),<path>   the job file loaded, NEW_FILE_WITH_PATH (job, path)
 *   201/212 Make(IO)JobActive,<name>    OPEN_FILE (name)
 *   202 RemoveJob,<name>                REMOVE_FILE (name)
 *   200 ClearJobList                    REMOVE_ALL_FILES
 *   223/231 SaveNetworkJob(Ex),<path>   the active job saved to the path, api_job_save (job, path)
 * Any other command is answered NotAvailable.
 */
#define RAE_NEW_FILE_WITH_BUFFER 16
#define RAE_NEW_FILE_WITH_PATH 17
#define RAE_OPEN_FILE 18
#define RAE_REMOVE_ALL_FILES 19
#define RAE_REMOVE_FILE 20
#define RAE_SERVICE_LOCKED 21
#define RAE_SERVICE_STARTED 22
#define RAE_SERVICE_STOPPED 23
#define RAE_SERVICE_UNLOCKED 24
#define RAE_JOB_SAVE 27

static struct {
    int listenFd, clientFd, running;
    pthread_t thread;
    struct { char name[260]; uint64_t ref; } jobs[64];   /* the jobs the service opened, by name */
    int njobs;
    uint64_t active;
} svc = {.listenFd = -1, .clientFd = -1};

static void svc_raise(uint64_t jobRef, int32_t ev, const char *s)
{
    RemoteAPIEventCb f;
    LOCK();
    f = cb.remoteApi;
    UNLOCK();
    if (!f)
        return;
    wchar16 buf[1024];
    utf8_to_u16(s ? s : "", buf, 1024);
    f(jobRef, 0, ev, buf);
}

static void svc_name_job(const char *name, uint64_t ref)
{
    int i = 0;
    while (i < svc.njobs && strcmp(svc.jobs[i].name, name))
        i++;
    if (i == svc.njobs && svc.njobs < 64)
        svc.njobs++;
    if (i < svc.njobs) {
        snprintf(svc.jobs[i].name, sizeof svc.jobs[i].name, "%s", name);
        svc.jobs[i].ref = ref;
    }
    svc.active = ref;
}

static uint64_t svc_job_named(const char *name)
{
    for (int i = 0; i < svc.njobs; i++)
        if (!strcmp(svc.jobs[i].name, name))
            return svc.jobs[i].ref;
    return 0;
}

static void svc_forget_job(const char *name)
{
    for (int i = 0; i < svc.njobs; i++)
        if (!name || !strcmp(svc.jobs[i].name, name)) {
            if (svc.jobs[i].ref == svc.active)
                svc.active = 0;
            svc.jobs[i--] = svc.jobs[--svc.njobs];
        }
}

/* One line from the host: the result to answer with. */
static int32_t svc_command(const char *line)
{
    const char *comma = strchr(line, ',');
    const char *arg = comma ? comma + 1 : "";
    int cmd = atoi(line);
    wchar16 warg[1024];
    utf8_to_u16(arg, warg, 1024);
    uint64_t ref = 0;
    int32_t r = R_SUCCESS;
    switch (cmd) {
    case 2:
        svc_raise(0, RAE_SERVICE_LOCKED, "");
        break;
    case 3:
        svc_raise(0, RAE_SERVICE_UNLOCKED, "");
        break;
    case 225:
        if (!*arg)
            return R_BAD_ARG;
        if ((r = NewJob(warg, &ref)) == R_SUCCESS) {
            svc_name_job(arg, ref);
            svc_raise(ref, RAE_NEW_FILE_WITH_BUFFER, arg);
        }
        break;
    case 222:
    case 230:
        if ((r = LoadJobFromFile(warg, &ref)) == R_SUCCESS) {
            svc_name_job(arg, ref);
            svc_raise(ref, RAE_NEW_FILE_WITH_PATH, arg);
        }
        break;
    case 201:
    case 212:
        if (!(ref = svc_job_named(arg)))
            return R_NO_JOB;
        svc.active = ref;
        svc_raise(ref, RAE_OPEN_FILE, arg);
        break;
    case 202:
        if (!(ref = svc_job_named(arg)))
            return R_NO_JOB;
        svc_forget_job(arg);
        svc_raise(ref, RAE_REMOVE_FILE, arg);
        break;
    case 200:
        svc_forget_job(NULL);
        svc_raise(0, RAE_REMOVE_ALL_FILES, "");
        break;
    case 223:
    case 231:
        if (!svc.active)
            return R_NO_JOB;
        if ((r = SaveJobToFile(svc.active, warg, 0)) == R_SUCCESS)
            svc_raise(svc.active, RAE_JOB_SAVE, arg);
        break;
    default:
        r = R_NOT_AVAILABLE;
    }
    return r;
}

static void *svc_main(void *unused)
{
    (void)unused;
    for (;;) {
        int fd = accept(svc.listenFd, NULL, NULL);
        if (fd < 0)
            break;
        LOCK();
        int running = svc.running;
        if (running)
            svc.clientFd = fd;
        UNLOCK();
        if (!running) {
            close(fd);
            break;
        }
        svc_raise(0, RAE_SERVICE_STARTED, "");
        ApiConn c;
        memset(&c, 0, sizeof c);
        c.fd = fd;
        char line[2048], reply[32];
        int got;
        while ((got = api_read_line(&c, line, sizeof line, 1000)) != -2) {
            if (got != 0) {
                LOCK();
                running = svc.running;
                UNLOCK();
                if (!running)
                    break;
                continue;
            }
            snprintf(reply, sizeof reply, "%d\r\n", svc_command(line));
            if (send(fd, reply, strlen(reply), MSG_NOSIGNAL) < 0)
                break;
        }
        LOCK();
        svc.clientFd = -1;
        running = svc.running;
        UNLOCK();
        close(fd);
        if (!running)
            break;
        svc_raise(0, RAE_SERVICE_STOPPED, "");
    }
    return NULL;
}

static void svc_start(void)
{
    const char *p = getenv("MRKLIB_REMOTE_API_SERVICE_PORT");
    int port = p ? atoi(p) : 0;
    uint64_t licence = 0; /* lf_REMOTEAPI_PC (CalriNo.LECCommonLib's LECLicenseFlag.cs): unlicensed, the port stays closed */
    if (port <= 0 || svc.running || GetLicenseCode(&licence) != R_SUCCESS || !(licence & (1ULL << 23)))
        return;
    int fd = socket(AF_INET, SOCK_STREAM, 0);
    int yes = 1;
    struct sockaddr_in a;
    memset(&a, 0, sizeof a);
    a.sin_family = AF_INET;
    a.sin_port = htons((uint16_t)port);
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (fd < 0 || setsockopt(fd, SOL_SOCKET, SO_REUSEADDR, &yes, sizeof yes) != 0 ||
        bind(fd, (struct sockaddr *)&a, sizeof a) != 0 || listen(fd, 1) != 0) {
        if (fd >= 0)
            close(fd);
        return;
    }
    svc.listenFd = fd;
    svc.running = 1;
    svc.njobs = 0;
    svc.active = 0;
    if (pthread_create(&svc.thread, NULL, svc_main, NULL) != 0) {
        close(fd);
        svc.listenFd = -1;
        svc.running = 0;
    }
}

static void svc_stop(void)
{
    LOCK();
    int was = svc.running;
    svc.running = 0;
    if (svc.clientFd >= 0)
        shutdown(svc.clientFd, SHUT_RDWR);
    UNLOCK();
    if (!was)
        return;
    shutdown(svc.listenFd, SHUT_RDWR);
    pthread_join(svc.thread, NULL);
    close(svc.listenFd);
    svc.listenFd = -1;
}
