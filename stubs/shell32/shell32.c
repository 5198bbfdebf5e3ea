/*
 * Stand-in for Windows shell32.dll: only SHGetFileInfo, as Forms ShellIcon calls it for the
 * attachment list (the file's icon and type name). The icon is a blank image in the form Mono's
 * System.Drawing takes for an HICON (a libgdiplus bitmap, what Bitmap.GetHicon gives), 16x16 or
 * 32x32; the type name is the one Windows gives a type no program has registered: Файл "EXT".
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define SHGFI_ICON      0x100
#define SHGFI_LARGEICON 0x4
#define SHGFI_SMALLICON 0x1
#define SHGFI_TYPENAME  0x400
#define PixelFormat32bppARGB 0x26200A

typedef struct {
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

/* libgdiplus, already loaded by System.Drawing */
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size, uint32_t flags)
{
    (void)attributes;
    if (info == NULL || size < sizeof(SHFILEINFO))
        return 0;
    if (flags & SHGFI_ICON) {
        int side = (flags & SHGFI_SMALLICON) ? 16 : 32;
        info->hIcon = NULL;
        if (GdipCreateBitmapFromScan0(side, side, 0, PixelFormat32bppARGB, NULL, &info->hIcon) != 0)
            return 0;
    }
    if (flags & SHGFI_TYPENAME) {
        const char *slash = strrchr(path, '/'), *back = strrchr(path, '\\');
        const char *name = slash > back ? slash + 1 : (back ? back + 1 : path);
        const char *dot = strrchr(name, '.');
        if (dot == NULL || dot[1] == '\0') {
            snprintf(info->szTypeName, sizeof info->szTypeName, "Файл");
        } else {
            char ext[32];
            size_t i;
            for (i = 0; dot[i + 1] != '\0' && i < sizeof ext - 1; i++)
                ext[i] = (char)toupper((unsigned char)dot[i + 1]);
            ext[i] = '\0';
            snprintf(info->szTypeName, sizeof info->szTypeName, "Файл \"%s\"", ext);
        }
    }
    return 1;
}
