/*
 * STAND-IN for Sad.dll, the data-access part of the native CAM runtime that
 * SuperSYNTH/src/MCAIOx/CAM_IO.cs calls through Win32.cs. It is not that runtime: it is written
 * from those callers only, exports only the Sad* entry points Win32.cs declares, and keeps a data
 * source in a plain text file of its own (not the CAM file format):
 *
 *   channels <n>
 *   param <code hex> <record> <entry> <bytes as hex>
 *   struct <which hex> <record> <entry> <bytes as hex>
 *   spectrum <n>
 *   <n counts, eight to a line>
 *
 * Record and entry 0 stand for 1 (Write_CAM puts some parameters at 0,0 and Read_CAM gets them at
 * 1,1). A parameter's class is the upper half of its code (CAM_T_CTFNAME 0x20090009 is in
 * CAM_CLS_CERTIF 0x2009). A failing call returns -1 and leaves its status for SadGetStatus;
 * ST_NOTFOUND is the status Read_CAM takes for "no such value" (the end of a list).
 * CAM_IO upper-cases path names for the Windows runtime, so names are matched without regard to
 * case, as on Windows.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))

#define ST_NOTFOUND 0x27805a  /* no such parameter, struct entry or list end */
#define ST_NOFILE   0x1001    /* data source file cannot be found, read or written */
#define ST_RANGE    0x1002    /* channels outside the spectrum */
#define ST_NOTOPEN  0x1003    /* no data source open on this handle */

typedef struct {
    char kind;                /* 'P' parameter, 'S' struct */
    unsigned code;
    unsigned short rec, ent, len;
    unsigned char *data;
} Item;

typedef struct {
    int used, handle, open, dirty;
    unsigned status;
    char path[4096];
    int nchan;
    int *spec;
    Item *items;
    int nitems, cap;
} Dsc;

static Dsc dscs[64];

static Dsc *find_dsc(int h, int add)
{
    int i;
    for (i = 0; i < 64; i++)
        if (dscs[i].used && dscs[i].handle == h) return &dscs[i];
    if (!add) return NULL;
    for (i = 0; i < 64; i++)
        if (!dscs[i].used) {
            memset(&dscs[i], 0, sizeof(Dsc));
            dscs[i].used = 1;
            dscs[i].handle = h;
            return &dscs[i];
        }
    return NULL;
}

static void clear(Dsc *d)
{
    int i;
    for (i = 0; i < d->nitems; i++) free(d->items[i].data);
    free(d->items);
    free(d->spec);
    d->items = NULL; d->spec = NULL;
    d->nitems = d->cap = d->nchan = 0;
    d->open = d->dirty = 0;
}

static short fail(Dsc *d, unsigned st)
{
    if (d) d->status = st;
    return -1;
}

/* Builds in out the path naming in, each part matched without regard to case; with create the
 * last part may be new. Returns 0 when found. */
static int resolve(const char *in, char *out, size_t size, int create)
{
    char buf[4096], *part, *save;
    snprintf(buf, sizeof buf, "%s", in);
    snprintf(out, size, "%s", in[0] == '/' ? "" : ".");
    for (part = strtok_r(buf, "/", &save); part; part = strtok_r(NULL, "/", &save)) {
        char next[4096];
        struct stat sb;
        int last = *save == '\0';
        snprintf(next, sizeof next, "%s/%s", out, part);
        if (stat(next, &sb) != 0) {
            DIR *dir = opendir(out[0] ? out : "/");
            struct dirent *e;
            int found = 0;
            while (dir && (e = readdir(dir)) != NULL)
                if (strcasecmp(e->d_name, part) == 0) {
                    snprintf(next, sizeof next, "%s/%s", out, e->d_name);
                    found = 1;
                    break;
                }
            if (dir) closedir(dir);
            if (!found && !(create && last)) return -1;
        }
        snprintf(out, size, "%s", next);
    }
    return 0;
}

static Item *find_item(Dsc *d, char kind, unsigned code, unsigned short rec, unsigned short ent)
{
    int i;
    if (rec == 0) rec = 1;
    if (ent == 0) ent = 1;
    for (i = 0; i < d->nitems; i++)
        if (d->items[i].kind == kind && d->items[i].code == code && d->items[i].rec == rec && d->items[i].ent == ent)
            return &d->items[i];
    return NULL;
}

static void put_item(Dsc *d, char kind, unsigned code, unsigned short rec, unsigned short ent,
                     const void *data, unsigned short len)
{
    Item *it = find_item(d, kind, code, rec, ent);
    if (!it) {
        if (d->nitems == d->cap) {
            d->cap = d->cap ? 2 * d->cap : 64;
            d->items = realloc(d->items, d->cap * sizeof(Item));
        }
        it = &d->items[d->nitems++];
        it->kind = kind; it->code = code;
        it->rec = rec ? rec : 1; it->ent = ent ? ent : 1;
        it->data = NULL;
    }
    free(it->data);
    it->data = malloc(len ? len : 1);
    memcpy(it->data, data, len);
    it->len = len;
    d->dirty = 1;
}

static short get_item(Dsc *d, char kind, unsigned code, unsigned short rec, unsigned short ent,
                      void *data, unsigned short expect)
{
    Item *it;
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    it = find_item(d, kind, code, rec, ent);
    if (!it) return fail(d, ST_NOTFOUND);
    memset(data, 0, expect);
    memcpy(data, it->data, it->len < expect ? it->len : expect);
    return 0;
}

static int save(Dsc *d)
{
    FILE *f = fopen(d->path, "w");
    int i, j;
    if (!f) return -1;
    fprintf(f, "channels %d\n", d->nchan);
    for (i = 0; i < d->nitems; i++) {
        Item *it = &d->items[i];
        if (it->kind == 'P') fprintf(f, "param %x %u %u ", it->code, it->rec, it->ent);
        else fprintf(f, "struct %x %u %u ", it->code, it->rec, it->ent);
        for (j = 0; j < it->len; j++) fprintf(f, "%02x", it->data[j]);
        fputc('\n', f);
    }
    fprintf(f, "spectrum %d\n", d->nchan);
    for (i = 0; i < d->nchan; i++) fprintf(f, "%d%c", d->spec[i], (i % 8 == 7 || i == d->nchan - 1) ? '\n' : ' ');
    d->dirty = 0;
    return fclose(f);
}

static int nibble(char c)
{
    return c <= '9' ? c - '0' : (c | 0x20) - 'a' + 10;
}

static int load(Dsc *d)
{
    FILE *f = fopen(d->path, "r");
    char *line = NULL, kind[16];
    size_t cap = 0;
    int n, i;
    if (!f) return -1;
    while (getline(&line, &cap, f) > 0) {
        unsigned code, rec, ent;
        if (sscanf(line, "channels %d", &n) == 1) {
            d->nchan = n;
            d->spec = calloc(n ? n : 1, sizeof(int));
        } else if (sscanf(line, "%15s %x %u %u %n", kind, &code, &rec, &ent, &n) == 4) {
            char *p = line + n;
            size_t len = strcspn(p, "\r\n") / 2;
            unsigned char *bytes = malloc(len ? len : 1);
            for (i = 0; i < (int)len; i++)
                bytes[i] = (unsigned char)(nibble(p[2 * i]) << 4 | nibble(p[2 * i + 1]));
            put_item(d, kind[0] == 's' ? 'S' : 'P', code, rec, ent, bytes, (unsigned short)len);
            free(bytes);
        } else if (sscanf(line, "spectrum %d", &n) == 1 && d->spec) {
            for (i = 0; i < n && i < d->nchan; i++)
                if (fscanf(f, "%d", &d->spec[i]) != 1) break;
        }
    }
    free(line);
    fclose(f);
    d->dirty = 0;
    return d->spec ? 0 : -1;
}

EXPORT short SadGetStatus(int hDSC, unsigned *pulRC, short *psCli, unsigned short *pusAct)
{
    Dsc *d = find_dsc(hDSC, 0);
    *pulRC = d ? d->status : ST_NOTOPEN;
    *psCli = 0;
    *pusAct = 0;
    return 0;
}

EXPORT short SadOpenDataSource(int hDSC, const char *pszName, unsigned short usType, short fsAccess,
                               short fVerify, const char *pszShellID)
{
    Dsc *d = find_dsc(hDSC, 1);
    if (!d) return -1;
    clear(d);
    if (resolve(pszName, d->path, sizeof d->path, 0) != 0 || load(d) != 0) {
        clear(d);
        return fail(d, ST_NOFILE);
    }
    d->open = 1;
    return 0;
}

EXPORT short SadCreateFile(int hDSC, const char *szFile, unsigned short fEvenIf, unsigned short usFTy,
                           unsigned short usApp, unsigned short usChans)
{
    Dsc *d = find_dsc(hDSC, 1);
    if (!d) return -1;
    clear(d);
    if (resolve(szFile, d->path, sizeof d->path, 1) != 0) return fail(d, ST_NOFILE);
    d->nchan = usChans;
    d->spec = calloc(usChans ? usChans : 1, sizeof(int));
    if (save(d) != 0) {
        clear(d);
        return fail(d, ST_NOFILE);
    }
    d->open = 1;
    return 0;
}

EXPORT short SadFlush(int hDSC)
{
    Dsc *d = find_dsc(hDSC, 0);
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    return save(d) == 0 ? 0 : fail(d, ST_NOFILE);
}

EXPORT short SadCloseDataSource(int hDSC)
{
    Dsc *d = find_dsc(hDSC, 0);
    short sts = 0;
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    if (d->dirty && save(d) != 0) sts = fail(d, ST_NOFILE);
    clear(d);
    return sts;
}

EXPORT short SadDeleteDSC(int hDSC)
{
    Dsc *d = find_dsc(hDSC, 0);
    if (d) {
        clear(d);
        d->used = 0;
    }
    return 0;
}

/* bFloat chooses between an int and a float buffer; usStart counts channels from 1. */
EXPORT short SadGetSpectrum(int hDSC, unsigned short usStart, unsigned short usCount, short bFloat, void *pvData)
{
    Dsc *d = find_dsc(hDSC, 0);
    int i;
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    if (usStart < 1 || usStart - 1 + usCount > d->nchan) return fail(d, ST_RANGE);
    for (i = 0; i < usCount; i++) {
        if (bFloat) ((float *)pvData)[i] = (float)d->spec[usStart - 1 + i];
        else ((int *)pvData)[i] = d->spec[usStart - 1 + i];
    }
    return 0;
}

EXPORT short SadPutSpectrum(int hDSC, unsigned short usStart, unsigned short usCount, const int *pvData)
{
    Dsc *d = find_dsc(hDSC, 0);
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    if (usStart < 1 || usStart - 1 + usCount > d->nchan) return fail(d, ST_RANGE);
    memcpy(d->spec + usStart - 1, pvData, usCount * sizeof(int));
    d->dirty = 1;
    return 0;
}

EXPORT short SadGetParam(int hDSC, unsigned ulParam, unsigned short usRecord, unsigned short usEntry,
                         void *pvData, unsigned short usExpect)
{
    return get_item(find_dsc(hDSC, 0), 'P', ulParam, usRecord, usEntry, pvData, usExpect);
}

EXPORT short SadPutParam(int hDSC, unsigned ulParam, unsigned short usRecord, unsigned short usEntry,
                         const void *pvData, unsigned short usSize)
{
    Dsc *d = find_dsc(hDSC, 0);
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    put_item(d, 'P', ulParam, usRecord, usEntry, pvData, usSize);
    return 0;
}

EXPORT short SadGetStruct(int hDSC, unsigned short usWhich, unsigned short usRecord, unsigned short usEntry,
                          float *pvData, unsigned short usSize)
{
    return get_item(find_dsc(hDSC, 0), 'S', usWhich, usRecord, usEntry, pvData, usSize);
}

EXPORT short SadPutStruct(int hDSC, unsigned short usWhich, unsigned short usRecord, unsigned short usEntry,
                          const float *pvData, unsigned short usSize)
{
    Dsc *d = find_dsc(hDSC, 0);
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    put_item(d, 'S', usWhich, usRecord, usEntry, pvData, usSize);
    return 0;
}

/* The number of records that hold parameters of the class. */
EXPORT short SadClassCount(int hDSC, unsigned short usClass, unsigned short *pusCount)
{
    Dsc *d = find_dsc(hDSC, 0);
    int i;
    *pusCount = 0;
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    for (i = 0; i < d->nitems; i++)
        if (d->items[i].kind == 'P' && d->items[i].code >> 16 == usClass && d->items[i].rec > *pusCount)
            *pusCount = d->items[i].rec;
    return 0;
}

/* The number of entries the parameter has in the record. */
EXPORT short SadEntryCount(int hDSC, unsigned ulParam, unsigned short usRecord, unsigned short *pusCount)
{
    Dsc *d = find_dsc(hDSC, 0);
    int i;
    *pusCount = 0;
    if (!d || !d->open) return fail(d, ST_NOTOPEN);
    for (i = 0; i < d->nitems; i++)
        if (d->items[i].kind == 'P' && d->items[i].code == ulParam && d->items[i].rec == usRecord
            && d->items[i].ent > *pusCount)
            *pusCount = d->items[i].ent;
    return 0;
}
