/* Main program of the project. */
#include "type_def.h"
#include "iodefine.h"
#include "../Interrupt/Interrupt.h"

volatile UINT32 ulMainCount;

int main(void)
{
	ulMainCount = 0;
	while(1)
	{
		ulMainCount++;
	}
	return 0;
}
