/* Stand-in for the parts of Windows that the program calls (kernel32, user32, hid, setupapi,
 * ole32), for its VFD panel and for the panel's display server, none of which this machine has.
 * Built into one library that Mono finds under each DLL's name (lib<name>.so for <name>.dll). */
#include <stdint.h>

typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef int32_t HRESULT;
typedef intptr_t HANDLE;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

#define TRUE 1
#define FALSE 0
#define INVALID_HANDLE_VALUE ((HANDLE)-1)

/* The GUID of the HID device interface class. */
extern const GUID hid_guid;

/* The path of the file that a handle from CreateFile has open, or NULL. */
const char *stub_handle_path(HANDLE handle);
