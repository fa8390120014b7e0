/* I/O register settings of the board. */
#ifndef _IOREGISTER_H
#define _IOREGISTER_H

#define	IOREGISTER_PORT0_DIRECTION	(0xFF)

void IORegisterInit(void);

#endif
