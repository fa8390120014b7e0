/* main.c: the user program */
#include "type_def.h"
#include "iodefine.h"
#include "Interrupt.h"

#define	COUNT_MASK	0x1F

void count_up(void);
int main(void);

UINT32 counter;
UINT16 step[4] = {1, 2, 3, 4};
char message[6] = "hello";

void count_up(void)
{
	counter = (counter + step[counter & 3]) & COUNT_MASK;
	P5DR = (unsigned char)counter;
}

int main(void)
{
	P5DDR = 0xFF;
	while (1) {
		count_up();
	}
	return 0;
}
