/* Variable-vector interrupt handlers of the MCU (copied to Interrupt\Interrupt.c). */
#include "Interrupt.h"

void Excep_Dummy(void)
{
}
