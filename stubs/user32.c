/*
 * Stand-in for the three user32.dll calls mainForm makes to place its message boxes; Mono has
 * no user32.dll. Non-Windows builds compile it beside the program as libuser32.dll.so. It lets
 * the calls return, so that the boxes show where Windows Forms puts them and the program goes on.
 */
#include <stdint.h>
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

/* Any window is found at once, so the polling thread ends. */
void *FindWindow(void *className, const char *title)
{
    return (void *)1;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    memset(rect, 0, sizeof(RECT));
    return 1;
}

void MoveWindow(void *hwnd, int x, int y, int width, int height, int repaint)
{
}
