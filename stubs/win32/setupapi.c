/* Stand-in for setupapi.dll: the present HID devices are the files in the folder that
 * STUB_HID_DEVICES names, in the order of their names; none when it is unset. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "win32.h"

typedef struct { DWORD cbSize; GUID InterfaceClassGuid; DWORD Flags; uintptr_t Reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { DWORD cbSize; char DevicePath[1]; } SP_DEVICE_INTERFACE_DETAIL_DATA;
typedef struct { int count; struct dirent **entries; } DEVICE_INFO_SET;

#define SPINT_ACTIVE 1

static int is_device(const struct dirent *entry)
{
    return entry->d_name[0] != '.';
}

DEVICE_INFO_SET *SetupDiGetClassDevs(const GUID *class_guid, const char *enumerator, void *parent, DWORD flags)
{
    DEVICE_INFO_SET *set = calloc(1, sizeof *set);
    const char *folder = getenv("STUB_HID_DEVICES");
    if (folder && memcmp(class_guid, &hid_guid, sizeof hid_guid) == 0)
        set->count = scandir(folder, &set->entries, is_device, alphasort);
    if (set->count < 0)
        set->count = 0;
    return set;
}

BOOL SetupDiEnumDeviceInterfaces(DEVICE_INFO_SET *set, void *info, const GUID *class_guid, DWORD index,
                                 SP_DEVICE_INTERFACE_DATA *data)
{
    if (data->cbSize != sizeof *data || index >= (DWORD)set->count)
        return FALSE;
    data->InterfaceClassGuid = *class_guid;
    data->Flags = SPINT_ACTIVE;
    data->Reserved = index;
    return TRUE;
}

/* The two calls of Windows: the first, with no buffer, only tells the size needed. */
BOOL SetupDiGetDeviceInterfaceDetail(DEVICE_INFO_SET *set, SP_DEVICE_INTERFACE_DATA *data,
                                     SP_DEVICE_INTERFACE_DETAIL_DATA *detail, DWORD size, DWORD *required, void *info)
{
    char path[4096];
    if (data->Reserved >= (uintptr_t)set->count)
        return FALSE;
    int length = snprintf(path, sizeof path, "%s/%s", getenv("STUB_HID_DEVICES"), set->entries[data->Reserved]->d_name);
    DWORD needed = sizeof detail->cbSize + length + 1;
    if (required)
        *required = needed;
    if (!detail || size < needed || detail->cbSize != sizeof *detail)
        return FALSE;
    memcpy(detail->DevicePath, path, length + 1);
    return TRUE;
}

BOOL SetupDiDestroyDeviceInfoList(DEVICE_INFO_SET *set)
{
    for (int i = 0; i < set->count; i++)
        free(set->entries[i]);
    free(set->entries);
    free(set);
    return TRUE;
}
