/* Stand-in for Windows' user32.dll under Mono (built as libuser32.so beside the exe): only the two
   calls that ChronometerForm makes to drag its borderless window. SendMessage with WM_NCLBUTTONDOWN on
   HTCAPTION moves the window with the pointer until the left button is up, as Windows does. */
#include <X11/Xlib.h>
#include <unistd.h>

#define WM_NCLBUTTONDOWN 0xA1
#define HTCAPTION 2

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hWnd, int wMsg, int wParam, int lParam)
{
    Display *display;
    Window root, parent, child, *children;
    XWindowAttributes frame;
    unsigned int count, mask;
    int startX, startY, x, y, windowX, windowY;

    if (wMsg != WM_NCLBUTTONDOWN || wParam != HTCAPTION || (display = XOpenDisplay(NULL)) == NULL)
    {
        return 0;
    }
    /* The form's handle is a child of the window that Mono's X11 driver places on the root. */
    XQueryTree(display, (Window)hWnd, &root, &parent, &children, &count);
    XFree(children);
    XGetWindowAttributes(display, parent, &frame);
    XQueryPointer(display, root, &root, &child, &startX, &startY, &windowX, &windowY, &mask);
    while (XQueryPointer(display, root, &root, &child, &x, &y, &windowX, &windowY, &mask) && (mask & Button1Mask))
    {
        XMoveWindow(display, parent, frame.x + x - startX, frame.y + y - startY);
        XFlush(display);
        usleep(10000);
    }
    XCloseDisplay(display);
    return 0;
}
