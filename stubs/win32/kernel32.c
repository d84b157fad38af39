/* Stand-in for kernel32: INI files, and the files that stand for HID devices (see hid.c). */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include "win32.h"

#define MAX_HANDLES 64
static char *handles[MAX_HANDLES];

/* Handles are multiples of 4 from 4 on, as in Windows. The program keeps them as Int32, so only
 * the low 32 bits of the argument count. */
const char *stub_handle_path(HANDLE handle)
{
    int32_t slot = (int32_t)handle / 4 - 1;
    return (int32_t)handle % 4 == 0 && slot >= 0 && slot < MAX_HANDLES ? handles[slot] : NULL;
}

HANDLE CreateFile(const char *path, DWORD desired_access, DWORD share, void *security, DWORD disposition,
                  DWORD flags, HANDLE template_file)
{
    for (int slot = 0; path && access(path, W_OK) == 0 && slot < MAX_HANDLES; slot++)
        if (!handles[slot]) {
            handles[slot] = strdup(path);
            return (slot + 1) * 4;
        }
    return INVALID_HANDLE_VALUE;
}

/* One report a line: its bytes in hex. Fails when the file is gone, as a write to a device
 * that was unplugged does. */
BOOL WriteFile(HANDLE handle, const uint8_t *buffer, DWORD length, DWORD *written, void *overlapped)
{
    const char *path = stub_handle_path(handle);
    FILE *device = path ? fopen(path, "r+") : NULL;
    if (!device)
        return FALSE;
    fseek(device, 0, SEEK_END);
    for (DWORD i = 0; i < length; i++)
        fprintf(device, i ? " %02x" : "%02x", buffer[i]);
    fputc('\n', device);
    fclose(device);
    *written = length;
    return TRUE;
}

BOOL CloseHandle(HANDLE handle)
{
    int32_t slot = (int32_t)handle / 4 - 1;
    if (!stub_handle_path(handle))
        return FALSE;
    free(handles[slot]);
    handles[slot] = NULL;
    return TRUE;
}

static char *trim(char *text)
{
    char *end = text + strlen(text);
    while (isspace((unsigned char)*text))
        text++;
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = 0;
    return text;
}

/* Copies the value of key in section, or the default, into out; returns the characters
 * copied. Names match in any case; '\' in the file name is a separator. */
DWORD GetPrivateProfileString(const char *section, const char *key, const char *fallback,
                              char *out, DWORD size, const char *file_name)
{
    char *path = strdup(file_name), *line = NULL, *found = NULL;
    size_t capacity = 0;
    int in_section = 0;
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    FILE *file = fopen(path, "r");
    while (file && !found && getline(&line, &capacity, file) >= 0) {
        char *text = trim(line), *equals = strchr(text, '=');
        size_t length = strlen(text);
        if (*text == '[' && text[length - 1] == ']') {
            text[length - 1] = 0;
            in_section = strcasecmp(trim(text + 1), section) == 0;
        } else if (in_section && equals) {
            *equals = 0;
            if (strcasecmp(trim(text), key) == 0)
                found = trim(equals + 1);
        }
    }
    const char *value = found ? found : fallback ? fallback : "";
    size_t copied = size ? strlen(value) : 0;
    if (copied >= size)
        copied = size ? size - 1 : 0;
    memcpy(out, value, copied);
    if (size)
        out[copied] = 0;
    if (file)
        fclose(file);
    free(line);
    free(path);
    return copied;
}
