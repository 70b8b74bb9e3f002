/* Stand-in for kernel32.dll under Mono on Linux: GetModuleHandleW, built into libkernel32.so.
   There are no Windows modules here; it returns a non-zero token, as for a loaded module. */
#include <stdint.h>

intptr_t GetModuleHandleW(const uint16_t *name) { return 1; }
