/* Declarations of the variable-vector interrupt handlers (copied to Interrupt\Interrupt.h). */
#ifndef _INTERRUPT_H
#define _INTERRUPT_H

#include "FAST_INTERRUPT_NO.h"

void Excep_Dummy(void) __attribute__((interrupt));

#endif
