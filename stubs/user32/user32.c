/*
 * Stand-in for the Windows user32.dll and gdi32.dll calls of Correspondence's splash background
 * (PerPixelAlphaForm: a layered window showing a bitmap with per-pixel alpha). X11 under Mono has
 * no layered windows, so the bitmap is not composed onto the screen: the device contexts are plain
 * handles, UpdateLayeredWindow succeeds without drawing, and DeleteObject frees the bitmap that
 * Bitmap.GetHbitmap made (a libgdiplus image under Mono). DestroyIcon (Forms' ShellIcon) frees the icon
 * that the shell32 stand-in's SHGetFileInfo made, also a libgdiplus image.
 */
#include <stdint.h>
#include <stdlib.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct { uint8_t BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;

/* A device context: only what SelectObject needs, the object selected into it. */
typedef struct { void *selected; } DC;

/* libgdiplus, already loaded by System.Drawing */
extern int GdipDisposeImage(void *image);

void *GetDC(void *hwnd)
{
    (void)hwnd;
    return calloc(1, sizeof(DC));
}

int ReleaseDC(void *hwnd, void *hdc)
{
    (void)hwnd;
    free(hdc);
    return 1;
}

void *CreateCompatibleDC(void *hdc)
{
    (void)hdc;
    return calloc(1, sizeof(DC));
}

int DeleteDC(void *hdc)
{
    free(hdc);
    return 1;
}

void *SelectObject(void *hdc, void *obj)
{
    DC *dc = hdc;
    void *old;
    if (dc == NULL)
        return NULL;
    old = dc->selected;
    dc->selected = obj;
    return old;
}

int DeleteObject(void *obj)
{
    return obj != NULL && GdipDisposeImage(obj) == 0;
}

int DestroyIcon(void *icon)
{
    return icon != NULL && GdipDisposeImage(icon) == 0;
}

int UpdateLayeredWindow(void *hwnd, void *hdcDst, POINT *pptDst, SIZE *psize, void *hdcSrc, POINT *pptSrc,
                        uint32_t crKey, BLENDFUNCTION *pblend, uint32_t dwFlags)
{
    (void)hdcDst; (void)pptDst; (void)psize; (void)pptSrc; (void)crKey; (void)pblend; (void)dwFlags;
    return hwnd != NULL && hdcSrc != NULL;
}
