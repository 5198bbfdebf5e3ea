/*
 * Stand-in for Windows uxtheme.dll: only SetWindowTheme, which Forms's trees call to get the
 * Explorer look. Mono draws its own controls, so there is no theme to set: it succeeds (S_OK).
 */
#include <stdint.h>

int SetWindowTheme(void *hwnd, const uint16_t *appName, const uint16_t *partList)
{
    (void)hwnd; (void)appName; (void)partList;
    return 0;
}
