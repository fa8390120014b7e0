/* I/O register set-up of the board. */
#include "../main/iodefine.h"
#include "IORegister.h"

void IORegisterInit(void)
{
	PORT0_DDR = IOREGISTER_PORT0_DIRECTION;
}
