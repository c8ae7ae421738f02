/*
 * leccbp.c - stand-in for leccbp.dll and the msvcrt.dll _controlfp call of CalriNo.MarkerLibrary
 * (CalriNo.MarkerLibrary's APIInterfaceManager, LECNode); not part of the product.
 *
 * CallEvent forwards a board event to the host's applet procedure: appletProc is the host's
 * callback int proc(int opcode, int data1, int data2, int data3), called when it is not null, and
 * its result is returned (0 when there is no callback).
 * _controlfp keeps the floating-point control word the way the CRT call reports it: bits in mask
 * take their value from new_value, and the resulting word is returned. The word is kept here, the
 * FPU itself is left as Mono set it.
 */
#include "stub_util.h"

typedef int (*applet_proc)(int opcode, int data1, int data2, int data3);

STUB_EXPORT int CallEvent(void *appletProc, int opcode, int data1, int data2, int data3)
{
    if (appletProc == NULL)
        return 0;
    return ((applet_proc)appletProc)(opcode, data1, data2, data3);
}

/* _MCW_EM (all exceptions masked), _PC_53, _RC_NEAR: the CRT's default word. */
static unsigned int control_word = 0x0008001F | 0x00010000;

STUB_EXPORT unsigned int _controlfp(unsigned int new_value, unsigned int mask)
{
    control_word = (control_word & ~mask) | (new_value & mask);
    return control_word;
}
