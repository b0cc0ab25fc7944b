/*
 * Stand-in for CP210X.dll, the USB-serial adapter's vendor library (built as libCP210X.so beside
 * the calling program; Mono resolves DllImport("CP210X.dll") to it). Only the functions
 * USBDriverAccess declares. The attached adapters are files in the folder CLU_USB_DIR (default
 * /tmp/clu-usb), one per adapter, four lines: port path, VID, PID, product name. Device index n is
 * the n-th file in name order. Each function returns 0 on success and nonzero on failure.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_OPEN 16
#define LINE_LEN 512

static char open_paths[MAX_OPEN][LINE_LEN];

static const char *usb_dir(void)
{
    const char *dir = getenv("CLU_USB_DIR");
    return (dir && *dir) ? dir : "/tmp/clu-usb";
}

static int is_adapter_file(const struct dirent *entry)
{
    return entry->d_name[0] != '.';
}

/* the adapter file of device index, in name order; 0 on success */
static int adapter_path(int index, char *path)
{
    struct dirent **entries;
    int count = scandir(usb_dir(), &entries, is_adapter_file, alphasort);
    int i, result = 1;
    if (count < 0) {
        return 1;
    }
    if (index >= 0 && index < count) {
        snprintf(path, LINE_LEN, "%s/%s", usb_dir(), entries[index]->d_name);
        result = 0;
    }
    for (i = 0; i < count; i++) {
        free(entries[i]);
    }
    free(entries);
    return result;
}

/* nonzero when handle names an opened adapter */
static int is_open(int handle)
{
    return handle >= 1 && handle <= MAX_OPEN && open_paths[handle - 1][0] != 0;
}

/* replaces line number (0-3) of the opened adapter's file */
static int set_line(int handle, int number, const char *value)
{
    char lines[4][LINE_LEN];
    FILE *file;
    int i;
    if (!is_open(handle)) {
        return 1;
    }
    file = fopen(open_paths[handle - 1], "r");
    if (!file) {
        return 1;
    }
    for (i = 0; i < 4; i++) {
        if (!fgets(lines[i], LINE_LEN, file)) {
            fclose(file);
            return 1;
        }
        lines[i][strcspn(lines[i], "\n")] = 0;
    }
    fclose(file);
    snprintf(lines[number], LINE_LEN, "%s", value);
    file = fopen(open_paths[handle - 1], "w");
    if (!file) {
        return 1;
    }
    for (i = 0; i < 4; i++) {
        fprintf(file, "%s\n", lines[i]);
    }
    return fclose(file) != 0;
}

int CP210X_GetNumDevices(int *lNumDevices)
{
    char path[LINE_LEN];
    int n = 0;
    while (adapter_path(n, path) == 0) {
        n++;
    }
    *lNumDevices = n;
    return 0;
}

int CP210X_Open(int lDevice, int *lHandle)
{
    int slot;
    for (slot = 0; slot < MAX_OPEN; slot++) {
        if (open_paths[slot][0] == 0) {
            if (adapter_path(lDevice, open_paths[slot]) != 0) {
                open_paths[slot][0] = 0;
                return 1;
            }
            *lHandle = slot + 1;
            return 0;
        }
    }
    return 1;
}

int CP210X_Close(int lHandle)
{
    if (!is_open(lHandle)) {
        return 1;
    }
    open_paths[lHandle - 1][0] = 0;
    return 0;
}

int CP210X_SetVid(int lHandle, int lVid)
{
    char value[8];
    snprintf(value, sizeof(value), "%04X", lVid & 0xFFFF);
    return set_line(lHandle, 1, value);
}

int CP210X_SetPid(int lHandle, int lPid)
{
    char value[8];
    snprintf(value, sizeof(value), "%04X", lPid & 0xFFFF);
    return set_line(lHandle, 2, value);
}

int CP210X_SetProductString(int lHandle, const char *ProductStr, int lLength)
{
    char value[LINE_LEN];
    if (lLength < 0 || lLength >= LINE_LEN) {
        return 1;
    }
    snprintf(value, sizeof(value), "%.*s", lLength, ProductStr);
    return set_line(lHandle, 3, value);
}

int CP210X_Reset(int lHandle)
{
    return !is_open(lHandle);
}
