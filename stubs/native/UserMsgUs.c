/*
 * UserMsgUs.c - stand-in for UserMsgUs.dll, which CalriNo.WinLase's MainForm.cs P/Invokes as SetParentWindow to
 * parent the product's native message boxes to a window (the splash, then none). There are no
 * native Win32 windows under Mono, so this plain stand-in only keeps the window handle it is given
 * and returns the one it held before.
 */
#include "stub_util.h"

static uintptr_t parentWindow;

STUB_EXPORT uint32_t SetParentWindow(void *hWnd)
{
    uint32_t previous = (uint32_t)parentWindow;
    parentWindow = (uintptr_t)hWnd;
    return previous;
}
