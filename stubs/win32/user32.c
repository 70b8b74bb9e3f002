/* Stand-in for the Windows desktop's user32.dll under Mono on Linux: the user32 functions that the
   program calls, built into libuser32.so. There is no Windows desktop here, so each call does
   nothing and reports success; the cursor stands at (0, 0) and handles are non-zero tokens. */
#include <stdint.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t cbSize, flags; intptr_t hCursor; POINT ptScreenPos; } CURSORINFO;

int SetProcessDPIAware(void) { return 1; }
int MessageBeep(uint32_t type) { return 1; }
int GetCursorPos(POINT *p) { p->x = 0; p->y = 0; return 1; }
int GetCursorInfo(CURSORINFO *info) { info->flags = 1; info->hCursor = 1; info->ptScreenPos.x = 0; info->ptScreenPos.y = 0; return 1; }
int SetSystemCursor(intptr_t cursor, uint32_t id) { return 1; }
intptr_t LoadCursorW(intptr_t instance, intptr_t name) { return 1; }
int SetForegroundWindow(intptr_t hwnd) { return 1; }
intptr_t SetFocus(intptr_t hwnd) { return hwnd; }
intptr_t WindowFromPoint(POINT p) { return 1; }
intptr_t SetWindowsHookExW(int id, void *proc, intptr_t module, int thread) { return 1; }
int UnhookWindowsHookEx(intptr_t hook) { return 1; }
intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wparam, intptr_t lparam) { return 0; }
int RegisterHotKey(intptr_t hwnd, int id, uint32_t modifiers, uint32_t vk) { return 1; }
int UnregisterHotKey(intptr_t hwnd, int id) { return 1; }
intptr_t GetDesktopWindow(void) { return 1; }
intptr_t GetWindowDC(intptr_t hwnd) { return 1; }
int ReleaseDC(intptr_t hwnd, intptr_t hdc) { return 1; }
