/* Stand-in for user32.dll's mouse_event on X11: presses and releases the left button through XTest,
   at the pointer's current place, as the flags say. */
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

void mouse_event(int flags, int dx, int dy, int buttons, long extra)
{
    Display *display = XOpenDisplay(NULL);
    if (flags & 0x0002)
        XTestFakeButtonEvent(display, 1, True, CurrentTime);
    if (flags & 0x0004)
        XTestFakeButtonEvent(display, 1, False, CurrentTime);
    XCloseDisplay(display);
}
