/*
 * Stand-in for PelvaVio.Client.Toolbar.UI.Hook.dll, the native hook that docks the BelnoRen
 * toolbar inside QuickBooks' main window, and for the few user32 window calls the QuickBooks
 * toolbar code makes (finding QuickBooks' main window "MauiFrame", its title, style and process,
 * posting it messages). Windows here are X11 windows (Mono's window handles are X window ids):
 *   - a top-level window's class is its WM_CLASS class, its title its WM_NAME, its process its
 *     _NET_WM_PID; its style is WS_VISIBLE while mapped;
 *   - PostMessage sends the message as Mono's own posted-message client event, so a Mono window
 *     receives it in its WndProc;
 *   - InitializeHook reparents the toolbar's top-level window into the host window's client area
 *     (below its menu bar); DetachToolbar/FreeHook put it back on the root window.
 * Built as libPelvaVio.Client.Toolbar.UI.Hook.so; the client library's dllmap sends those user32
 * entry points here (PelvaVio.Client.Library.dll.config).
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define GWL_STYLE (-16)
#define WS_VISIBLE 0x10000000
#define TOOLBAR_TOP 26 /* below the host's menu bar */

static Display *display;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

typedef struct hook {
    Window toolbar; /* the toolbar's top-level window */
    Window host;    /* the host's top-level window */
    struct hook *next;
} hook;
static hook *hooks;

static Display *dpy(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

static int ignore_errors(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

/* The window's child of the root: its top-level window. */
static Window top_level(Display *d, Window w)
{
    Window root, parent, *children;
    unsigned int n;
    for (;;) {
        if (!XQueryTree(d, w, &root, &parent, &children, &n))
            return w;
        if (children)
            XFree(children);
        if (parent == root || parent == 0)
            return w;
        w = parent;
    }
}

/* The first child of a top-level window: Mono's client window, the handle its controls use. */
static Window client_of(Display *d, Window w)
{
    Window root, parent, *children, result = w;
    unsigned int n;
    if (XQueryTree(d, w, &root, &parent, &children, &n)) {
        if (parent == root && n > 0)
            result = children[0];
        if (children)
            XFree(children);
    }
    return result;
}

static int copy_utf16(const char *text, uint16_t *buffer, int max)
{
    int i = 0;
    if (max <= 0)
        return 0;
    for (; text && text[i] && i < max - 1; i++)
        buffer[i] = (unsigned char)text[i];
    buffer[i] = 0;
    return i;
}

typedef int (*EnumWindowsProc)(int hwnd, int lParam);

int EnumWindows(EnumWindowsProc callback, int lParam)
{
    Display *d;
    Window root, parent, *children = NULL;
    unsigned int n = 0, i;
    pthread_mutex_lock(&lock);
    d = dpy();
    if (d)
        XQueryTree(d, DefaultRootWindow(d), &root, &parent, &children, &n);
    pthread_mutex_unlock(&lock);
    if (!d)
        return 0;
    for (i = 0; i < n; i++)
        if (!callback((int)children[i], lParam))
            break;
    if (children)
        XFree(children);
    return 1;
}

int GetClassNameW(int hwnd, uint16_t *buffer, int max)
{
    XClassHint hint;
    int length = 0;
    pthread_mutex_lock(&lock);
    if (dpy()) {
        XSetErrorHandler(ignore_errors);
        memset(&hint, 0, sizeof hint);
        if (XGetClassHint(display, top_level(display, (Window)hwnd), &hint)) {
            length = copy_utf16(hint.res_class, buffer, max);
            XFree(hint.res_name);
            XFree(hint.res_class);
        } else if (max > 0)
            buffer[0] = 0;
    }
    pthread_mutex_unlock(&lock);
    return length;
}

int GetWindowTextW(intptr_t hwnd, uint16_t *buffer, int max)
{
    char *name = NULL;
    int length = 0;
    pthread_mutex_lock(&lock);
    if (dpy()) {
        XSetErrorHandler(ignore_errors);
        if (XFetchName(display, top_level(display, (Window)hwnd), &name) && name) {
            length = copy_utf16(name, buffer, max);
            XFree(name);
        } else if (max > 0)
            buffer[0] = 0;
    }
    pthread_mutex_unlock(&lock);
    return length;
}

int GetWindowLongW(intptr_t hwnd, int index)
{
    XWindowAttributes attributes;
    int style = 0;
    if (index != GWL_STYLE)
        return 0;
    pthread_mutex_lock(&lock);
    if (dpy()) {
        XSetErrorHandler(ignore_errors);
        if (XGetWindowAttributes(display, (Window)hwnd, &attributes) && attributes.map_state == IsViewable)
            style = WS_VISIBLE;
    }
    pthread_mutex_unlock(&lock);
    return style;
}

unsigned int GetWindowThreadProcessId(intptr_t hwnd, intptr_t *processId)
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *data = NULL;
    pthread_mutex_lock(&lock);
    *processId = 0;
    if (dpy()) {
        XSetErrorHandler(ignore_errors);
        if (XGetWindowProperty(display, top_level(display, (Window)hwnd), XInternAtom(display, "_NET_WM_PID", False),
                               0, 1, False, XA_CARDINAL, &type, &format, &count, &after, &data) == Success && data) {
            if (count == 1)
                *processId = (intptr_t)*(unsigned long *)data;
            XFree(data);
        }
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

int PostMessageW(intptr_t hwnd, int msg, int wParam, int lParam)
{
    XEvent event;
    Window target;
    int sent = 0;
    pthread_mutex_lock(&lock);
    if (dpy()) {
        XSetErrorHandler(ignore_errors);
        target = client_of(display, (Window)hwnd);
        memset(&event, 0, sizeof event);
        event.xclient.type = ClientMessage;
        event.xclient.window = target;
        event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
        event.xclient.format = 32;
        event.xclient.data.l[0] = (long)target;
        event.xclient.data.l[1] = msg;
        event.xclient.data.l[2] = wParam;
        event.xclient.data.l[3] = lParam;
        sent = XSendEvent(display, target, False, NoEventMask, &event) != 0;
        XFlush(display);
    }
    pthread_mutex_unlock(&lock);
    return sent;
}

/* Docks the toolbar (srcWindow, one of its windows) in the host's main window (destWindow). */
void *InitializeHook(intptr_t srcWindow, intptr_t destWindow)
{
    hook *h = NULL;
    XWindowAttributes attributes;
    pthread_mutex_lock(&lock);
    if (dpy()) {
        XSetErrorHandler(ignore_errors);
        if (XGetWindowAttributes(display, (Window)destWindow, &attributes)) {
            h = calloc(1, sizeof *h);
            h->toolbar = top_level(display, (Window)srcWindow);
            h->host = top_level(display, (Window)destWindow);
            XReparentWindow(display, h->toolbar, client_of(display, h->host), 0, TOOLBAR_TOP);
            XMapRaised(display, h->toolbar);
            XSync(display, False);
            h->next = hooks;
            hooks = h;
        }
    }
    pthread_mutex_unlock(&lock);
    return h;
}

void DetachToolbar(void *instance)
{
    hook *h = instance;
    pthread_mutex_lock(&lock);
    if (h && dpy() && h->toolbar) {
        XSetErrorHandler(ignore_errors);
        XReparentWindow(display, h->toolbar, DefaultRootWindow(display), 0, 0);
        XSync(display, False);
        h->toolbar = 0;
    }
    pthread_mutex_unlock(&lock);
}

void FreeHook(void **instance)
{
    hook *h, **p;
    if (!instance || !*instance)
        return;
    DetachToolbar(*instance);
    pthread_mutex_lock(&lock);
    for (p = &hooks; (h = *p) != NULL; p = &h->next)
        if (h == *instance) {
            *p = h->next;
            free(h);
            break;
        }
    *instance = NULL;
    pthread_mutex_unlock(&lock);
}

int IsUIRegisteredOnHWND(intptr_t hwnd)
{
    hook *h;
    int found = 0;
    pthread_mutex_lock(&lock);
    if (dpy())
        for (h = hooks; h; h = h->next)
            if (h->toolbar && h->host == top_level(display, (Window)hwnd))
                found = 1;
    pthread_mutex_unlock(&lock);
    return found;
}

/* The stand-in host builds its menu itself: nothing to push. */
int PushRefreshMenuOnHWND(intptr_t hwnd)
{
    (void)hwnd;
    return 1;
}
