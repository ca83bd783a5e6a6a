/*
 * Stand-in for Windows Mobile's coredll.dll (not the phone's library): only ShowWindow, which
 * MinimizeWindow calls with 6 (SW_MINIMIZE). Under Mono a window handle is an X window id, so this
 * walks up to the top-level window that holds it and iconifies that on $DISPLAY. libX11 is opened
 * with dlopen, so building needs no X headers.
 */
#include <dlfcn.h>
#include <stddef.h>

typedef struct _XDisplay Display;
typedef unsigned long Window;

#define SW_MINIMIZE 6

int ShowWindow(void *hWnd, int nCmdShow)
{
    void *x11 = dlopen("libX11.so.6", RTLD_NOW);
    if (x11 == NULL)
        return 0;

    Display *(*openDisplay)(const char *) = (Display *(*)(const char *))dlsym(x11, "XOpenDisplay");
    int (*closeDisplay)(Display *) = (int (*)(Display *))dlsym(x11, "XCloseDisplay");
    int (*queryTree)(Display *, Window, Window *, Window *, Window **, unsigned int *) =
        (int (*)(Display *, Window, Window *, Window *, Window **, unsigned int *))dlsym(x11, "XQueryTree");
    int (*freeMem)(void *) = (int (*)(void *))dlsym(x11, "XFree");
    int (*iconify)(Display *, Window, int) = (int (*)(Display *, Window, int))dlsym(x11, "XIconifyWindow");
    int (*defaultScreen)(Display *) = (int (*)(Display *))dlsym(x11, "XDefaultScreen");
    int (*flush)(Display *) = (int (*)(Display *))dlsym(x11, "XFlush");

    int result = 0;
    Display *display = openDisplay(NULL);
    if (display != NULL)
    {
        if (nCmdShow == SW_MINIMIZE)
        {
            /* walk up to the child of the root window: the top-level window */
            Window window = (Window)hWnd, root = 0, parent = 0, *children = NULL;
            unsigned int count = 0;
            while (queryTree(display, window, &root, &parent, &children, &count))
            {
                if (children != NULL)
                    freeMem(children);
                if (parent == root || parent == 0)
                    break;
                window = parent;
            }
            result = iconify(display, window, defaultScreen(display));
            flush(display);
        }
        closeDisplay(display);
    }
    dlclose(x11);
    return result;
}
