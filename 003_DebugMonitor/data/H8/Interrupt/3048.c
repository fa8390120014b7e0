/* Interrupt.c: interrupt handlers of the H8/3048 (copied into the project as Interrupt.c) */
#include "type_def.h"
#include "Interrupt.h"

UINT16 tick_count;

void int_imia0(void)
{
	tick_count++;
}
