/*
 * Stands in for the two user32.dll functions CFR calls, which Mono on Linux lacks (mapped by
 * CFR/CFR.dll.config; built by .ci/setup-odbc.sh):
 * - GetLastInputInfo: the tick (Environment.TickCount's clock) of the last keyboard or mouse input,
 *   from the X server's idle time (MIT-SCREEN-SAVER extension); FALSE without a display.
 * - SendMessage: the tree view message that hides a node's check box has no Mono counterpart; it
 *   does nothing and returns 0.
 */
#include <stdint.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct
{
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

int GetLastInputInfo(LASTINPUTINFO *info)
{
    static Display *display = NULL;
    static XScreenSaverInfo *saverInfo = NULL;
    int eventBase, errorBase;
    if (info == NULL)
        return 0;
    if (display == NULL)
    {
        display = XOpenDisplay(NULL);
        if (display == NULL)
            return 0;
        if (!XScreenSaverQueryExtension(display, &eventBase, &errorBase) || (saverInfo = XScreenSaverAllocInfo()) == NULL)
        {
            XCloseDisplay(display);
            display = NULL;
            return 0;
        }
    }
    if (!XScreenSaverQueryInfo(display, DefaultRootWindow(display), saverInfo))
        return 0;
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    uint32_t ticks = (uint32_t)((uint64_t)now.tv_sec * 1000u + (uint64_t)now.tv_nsec / 1000000u);
    info->dwTime = ticks - (uint32_t)saverInfo->idle;
    return 1;
}

intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, void *lParam)
{
    return 0;
}
