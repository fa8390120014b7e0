/* I/O register definitions of the MCU (copied to main\iodefine.h). */
#ifndef _IODEFINE_H
#define _IODEFINE_H

#define	SYSTEM_SCKCR	(*(volatile unsigned long *)0x00080020)
#define	PORT0_DDR		(*(volatile unsigned char *)0x0008C000)
#define	PORT0_DR		(*(volatile unsigned char *)0x0008C020)

#endif
