/* Stand-in for ole32's CoCreateInstance and for the panel's display server, the COM class behind
 * COM.FilgraphManager with its interface COM.IMediaControl. The server is installed when
 * STUB_DISPLAY_SERVER names a file; each call appends a line there. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "win32.h"

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

typedef uint16_t *BSTR;
typedef struct DisplayServer DisplayServer;
typedef struct {
    HRESULT (*QueryInterface)(DisplayServer *, const GUID *, void **);
    uint32_t (*AddRef)(DisplayServer *);
    uint32_t (*Release)(DisplayServer *);
    HRESULT (*IDispatch[4])(void);
    HRESULT (*Put_AP_Name)(DisplayServer *, BSTR *);
    HRESULT (*Put_AP_Type)(void);
    HRESULT (*Put_AP_ShowString)(DisplayServer *, BSTR *, uint32_t, uint32_t, uint32_t, uint32_t, BSTR *);
    HRESULT (*Remove_AP)(DisplayServer *, BSTR *);
} IMediaControlVtbl;
struct DisplayServer { const IMediaControlVtbl *vtbl; uint32_t references; };

static const GUID CLSID_FilgraphManager = {0x070C9541, 0x783C, 0x46ED, {0xB8, 0x3D, 0xEB, 0x99, 0x2A, 0x08, 0xFF, 0xCC}};
static const GUID IID_IMediaControl = {0x32248C99, 0x5471, 0x4377, {0x80, 0x3A, 0x67, 0x02, 0x3D, 0xF8, 0xB4, 0xC2}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

static int same(const GUID *a, const GUID *b)
{
    return memcmp(a, b, sizeof *a) == 0;
}

static uint32_t AddRef(DisplayServer *server)
{
    return ++server->references;
}

static uint32_t Release(DisplayServer *server)
{
    uint32_t left = --server->references;
    if (!left)
        free(server);
    return left;
}

static HRESULT QueryInterface(DisplayServer *server, const GUID *iid, void **object)
{
    *object = same(iid, &IID_IUnknown) || same(iid, &IID_IDispatch) || same(iid, &IID_IMediaControl) ? server : NULL;
    if (!*object)
        return E_NOINTERFACE;
    AddRef(server);
    return S_OK;
}

static HRESULT NotImplemented(void)
{
    return E_NOTIMPL;
}

/* A BSTR's UTF-16 text as UTF-8. */
static void put_text(FILE *log, const BSTR *text)
{
    for (const uint16_t *c = *text; c && *c; c++) {
        uint32_t code = *c;
        if (code >= 0xD800 && code < 0xDC00 && c[1] >= 0xDC00 && c[1] < 0xE000)
            code = 0x10000 + ((code - 0xD800) << 10) + (*++c - 0xDC00);
        if (code < 0x80)
            fputc(code, log);
        else if (code < 0x800)
            fprintf(log, "%c%c", 0xC0 | code >> 6, 0x80 | (code & 0x3F));
        else if (code < 0x10000)
            fprintf(log, "%c%c%c", 0xE0 | code >> 12, 0x80 | (code >> 6 & 0x3F), 0x80 | (code & 0x3F));
        else
            fprintf(log, "%c%c%c%c", 0xF0 | code >> 18, 0x80 | (code >> 12 & 0x3F), 0x80 | (code >> 6 & 0x3F), 0x80 | (code & 0x3F));
    }
}

static FILE *open_log(const char *call)
{
    FILE *log = fopen(getenv("STUB_DISPLAY_SERVER"), "a");
    if (log)
        fputs(call, log);
    return log;
}

static HRESULT close_log(FILE *log)
{
    if (!log)
        return E_NOTIMPL;
    fputc('\n', log);
    fclose(log);
    return S_OK;
}

static HRESULT Put_AP_Name(DisplayServer *server, BSTR *name)
{
    FILE *log = open_log("Put_AP_Name ");
    if (log)
        put_text(log, name);
    return close_log(log);
}

static HRESULT Put_AP_ShowString(DisplayServer *server, BSTR *name, uint32_t number, uint32_t status,
                                 uint32_t command, uint32_t value, BSTR *text)
{
    FILE *log = open_log("Put_AP_ShowString ");
    if (log) {
        put_text(log, name);
        fprintf(log, " %u %u %u %x ", number, status, command, value);
        put_text(log, text);
    }
    return close_log(log);
}

static HRESULT Remove_AP(DisplayServer *server, BSTR *name)
{
    FILE *log = open_log("Remove_AP ");
    if (log)
        put_text(log, name);
    return close_log(log);
}

static const IMediaControlVtbl display_server_vtbl = {
    QueryInterface, AddRef, Release, {NotImplemented, NotImplemented, NotImplemented, NotImplemented},
    Put_AP_Name, NotImplemented, Put_AP_ShowString, Remove_AP,
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, DWORD context, const GUID *iid, void **object)
{
    const char *log = getenv("STUB_DISPLAY_SERVER");
    *object = NULL;
    if (!log || !*log || !same(clsid, &CLSID_FilgraphManager))
        return REGDB_E_CLASSNOTREG;
    DisplayServer *server = calloc(1, sizeof *server);
    server->vtbl = &display_server_vtbl;
    HRESULT result = QueryInterface(server, iid, object);
    if (result != S_OK)
        free(server);
    return result;
}
