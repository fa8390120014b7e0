/* Interrupt.h: interrupt handler declarations (generic template, used when there is no
   Interrupt/<model>.h) */
#ifndef	_INTERRUPT_H_
#define	_INTERRUPT_H_

#endif
