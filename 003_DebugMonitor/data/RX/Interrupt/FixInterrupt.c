/* Fixed-vector interrupt handlers. */
#include "FixInterrupt.h"

void Excep_Undefined(void)
{
	while(1);
}

void Excep_NMI(void)
{
}
