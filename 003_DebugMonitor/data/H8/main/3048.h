/* H8/3048 I/O registers (copied into the project as iodefine.h) */
#ifndef	_IODEFINE_H_
#define	_IODEFINE_H_

#define	P1DDR	(*(volatile unsigned char *)0xFFFFC0)
#define	P2DDR	(*(volatile unsigned char *)0xFFFFC1)
#define	P1DR	(*(volatile unsigned char *)0xFFFFC2)
#define	P2DR	(*(volatile unsigned char *)0xFFFFC3)
#define	P5DDR	(*(volatile unsigned char *)0xFFFFC8)
#define	P5DR	(*(volatile unsigned char *)0xFFFFCA)
#define	TSTR	(*(volatile unsigned char *)0xFFFF60)

#endif
