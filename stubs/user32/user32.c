/* Stand-in for user32.dll, the Windows library the add-in imports SetCursor from. Built to
 * libuser32.dll.so beside the assemblies, the name Mono looks for. There is no Windows cursor
 * here: it keeps the handle it is given as the current cursor and hands back the one before. */
#include <stdint.h>

static intptr_t current;

intptr_t SetCursor(intptr_t cursor)
{
    intptr_t previous = current;
    current = cursor;
    return previous;
}
