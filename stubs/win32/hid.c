/* Stand-in for hid.dll and for the VFD panel: a device is a file whose name carries
 * vid_XXXX&pid_YYYY, as a Windows HID path does; its output reports are 9 bytes long. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "win32.h"

typedef struct { uint32_t Size; uint16_t VendorID, ProductID, VersionNumber; } HIDD_ATTRIBUTES;
typedef struct {
    uint16_t Usage, UsagePage, InputReportByteLength, OutputReportByteLength, FeatureReportByteLength;
    uint16_t Reserved[17];
    uint16_t NumberLinkCollectionNodes, NumberInputButtonCaps, NumberInputValueCaps, NumberInputDataIndices,
        NumberOutputButtonCaps, NumberOutputValueCaps, NumberOutputDataIndices, NumberFeatureButtonCaps,
        NumberFeatureValueCaps, NumberFeatureDataIndices;
} HIDP_CAPS;

#define HIDP_STATUS_SUCCESS 0x00110000
#define HIDP_STATUS_INVALID_PREPARSED_DATA ((int32_t)0xC0110001)
#define OUTPUT_REPORT_LENGTH 9

const GUID hid_guid = {0x4D1E55B2, 0xF16F, 0x11CF, {0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30}};
static const char preparsed_tag[] = "stub HID preparsed data";

void HidD_GetHidGuid(GUID *guid)
{
    *guid = hid_guid;
}

/* The hex number after tag ("vid_" or "pid_") in the file's name, or -1. */
static long id_after(const char *path, const char *tag)
{
    const char *name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
    for (; *name; name++)
        if (strncasecmp(name, tag, 4) == 0)
            return strtol(name + 4, NULL, 16);
    return -1;
}

BOOL HidD_GetAttributes(HANDLE device, HIDD_ATTRIBUTES *attributes)
{
    const char *path = stub_handle_path(device);
    long vendor = path ? id_after(path, "vid_") : -1, product = path ? id_after(path, "pid_") : -1;
    if (vendor < 0 || product < 0 || attributes->Size != sizeof *attributes)
        return FALSE;
    attributes->VendorID = vendor;
    attributes->ProductID = product;
    attributes->VersionNumber = 0;
    return TRUE;
}

BOOL HidD_GetPreparsedData(HANDLE device, void **preparsed)
{
    if (!stub_handle_path(device))
        return FALSE;
    *preparsed = strdup(preparsed_tag);
    return TRUE;
}

int32_t HidP_GetCaps(void *preparsed, HIDP_CAPS *caps)
{
    if (!preparsed || strcmp(preparsed, preparsed_tag) != 0)
        return HIDP_STATUS_INVALID_PREPARSED_DATA;
    memset(caps, 0, sizeof *caps);
    caps->OutputReportByteLength = OUTPUT_REPORT_LENGTH;
    return HIDP_STATUS_SUCCESS;
}

BOOL HidD_FreePreparsedData(void *preparsed)
{
    free(preparsed);
    return TRUE;
}
