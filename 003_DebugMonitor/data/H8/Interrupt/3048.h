/* Interrupt.h: interrupt handlers of the H8/3048 (copied into the project as Interrupt.h) */
#ifndef	_INTERRUPT_H_
#define	_INTERRUPT_H_

void int_imia0(void) __attribute__((interrupt_handler));

#endif
