/* Interrupt.c: interrupt handlers (generic template, used when there is no Interrupt/<model>.c) */
#include "type_def.h"
#include "Interrupt.h"
