/* Stand-in for the Windows desktop's user32.dll under Mono on Linux: the user32 functions that the
   program calls, built into libuser32.so with libX11. GetCursorPos reports the pointer of the X display
   that the program runs on ($DISPLAY; (0, 0) without one). SetWindowsHookExW with id 14 (the low-level
   mouse hook) keeps the hook procedure until UnhookWindowsHookEx drops it; meanwhile a thread watches
   the display's left and right buttons, and each click, once its button is up again, is handed to the
   procedure on the thread of the next GetCursorPos call: code 0, wParam 0x0201 (left) or 0x0204
   (right), lParam pointing at an MSLLHOOKSTRUCT holding the position of the press. Every other call
   does nothing and reports success; handles are non-zero tokens. */
#include <stdint.h>
#include <pthread.h>
#include <unistd.h>
#include <X11/Xlib.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t cbSize, flags; intptr_t hCursor; POINT ptScreenPos; } CURSORINFO;
typedef struct { POINT pt; uint32_t mouseData, flags, time; uintptr_t dwExtraInfo; } MSLLHOOKSTRUCT;
typedef intptr_t (*HOOKPROC)(int code, intptr_t wparam, intptr_t lparam);
typedef struct { intptr_t message; POINT pt; } CLICK;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;
static int opened, watching, clickCount;
static HOOKPROC hook;
static CLICK clicks[16];

/* The pointer position and button mask of the display; the caller holds the lock. */
static unsigned int QueryPointer(POINT *p)
{
    Window root, child;
    int x, y;
    unsigned int mask = 0;
    if (!opened)
    {
        opened = 1;
        display = XOpenDisplay(NULL);
    }
    p->x = 0;
    p->y = 0;
    if (display != NULL)
    {
        XQueryPointer(display, DefaultRootWindow(display), &root, &child, &p->x, &p->y, &x, &y, &mask);
    }
    return mask;
}

/* Watches the buttons every 10 ms while a hook is kept; a press seen and then its release make a click. */
static void *WatchButtons(void *unused)
{
    static const unsigned int masks[2] = { Button1Mask, Button3Mask };
    static const intptr_t messages[2] = { 0x0201, 0x0204 };
    POINT p, pressedAt[2];
    unsigned int down, pressed = 0;
    pthread_mutex_lock(&lock);
    down = QueryPointer(&p);
    while (hook != NULL && display != NULL)
    {
        unsigned int now = QueryPointer(&p);
        for (int i = 0; i < 2; i++)
        {
            if ((now & masks[i]) && !(down & masks[i]))
            {
                pressed |= masks[i];
                pressedAt[i] = p;
            }
            else if (!(now & masks[i]) && (pressed & masks[i]) && clickCount < 16)
            {
                pressed &= ~masks[i];
                clicks[clickCount].message = messages[i];
                clicks[clickCount++].pt = pressedAt[i];
            }
        }
        down = now;
        pthread_mutex_unlock(&lock);
        usleep(10000);
        pthread_mutex_lock(&lock);
    }
    watching = 0;
    pthread_mutex_unlock(&lock);
    return NULL;
}

int SetProcessDPIAware(void) { return 1; }
int MessageBeep(uint32_t type) { return 1; }

int GetCursorPos(POINT *p)
{
    pthread_mutex_lock(&lock);
    QueryPointer(p);
    while (clickCount > 0 && hook != NULL)
    {
        HOOKPROC proc = hook;
        CLICK click = clicks[0];
        MSLLHOOKSTRUCT data = { click.pt, 0, 0, 0, 0 };
        for (int i = 1; i < clickCount; i++)
        {
            clicks[i - 1] = clicks[i];
        }
        clickCount--;
        pthread_mutex_unlock(&lock);
        proc(0, click.message, (intptr_t)&data);
        pthread_mutex_lock(&lock);
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

int GetCursorInfo(CURSORINFO *info) { info->flags = 1; info->hCursor = 1; info->ptScreenPos.x = 0; info->ptScreenPos.y = 0; return 1; }
int SetSystemCursor(intptr_t cursor, uint32_t id) { return 1; }
int SystemParametersInfoW(uint32_t action, uint32_t param, void *value, uint32_t flags) { return 1; }
intptr_t LoadCursorW(intptr_t instance, intptr_t name) { return 1; }
int SetForegroundWindow(intptr_t hwnd) { return 1; }
intptr_t SetFocus(intptr_t hwnd) { return hwnd; }
intptr_t WindowFromPoint(POINT p) { return 1; }

intptr_t SetWindowsHookExW(int id, void *proc, intptr_t module, int thread)
{
    pthread_t watcher;
    if (id != 14)
    {
        return 1;
    }
    pthread_mutex_lock(&lock);
    hook = (HOOKPROC)proc;
    clickCount = 0;
    if (!watching && pthread_create(&watcher, NULL, WatchButtons, NULL) == 0)
    {
        watching = 1;
        pthread_detach(watcher);
    }
    pthread_mutex_unlock(&lock);
    return 14;
}

int UnhookWindowsHookEx(intptr_t handle)
{
    pthread_mutex_lock(&lock);
    if (handle == 14)
    {
        hook = NULL;
        clickCount = 0;
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wparam, intptr_t lparam) { return 0; }
int RegisterHotKey(intptr_t hwnd, int id, uint32_t modifiers, uint32_t vk) { return 1; }
int UnregisterHotKey(intptr_t hwnd, int id) { return 1; }
intptr_t GetDesktopWindow(void) { return 1; }
intptr_t GetWindowDC(intptr_t hwnd) { return 1; }
int ReleaseDC(intptr_t hwnd, intptr_t hdc) { return 1; }
