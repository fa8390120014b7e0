/* Declarations of the fixed-vector interrupt handlers. */
#ifndef _FIXINTERRUPT_H
#define _FIXINTERRUPT_H

void Excep_Undefined(void) __attribute__((interrupt));
void Excep_NMI(void) __attribute__((interrupt));

#endif
