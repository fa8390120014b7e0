/* type_def.h: fixed-size integer types of the H8/300H (compiled with -mint32) */
#ifndef	_TYPE_DEF_H_
#define	_TYPE_DEF_H_

typedef	unsigned char	UINT8;
typedef	unsigned short	UINT16;
typedef	unsigned long	UINT32;
typedef	signed char	INT8;
typedef	signed short	INT16;
typedef	signed long	INT32;

#endif
