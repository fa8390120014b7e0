/* Fixed-width type names used by the project sources. */
#ifndef _TYPE_DEF_H
#define _TYPE_DEF_H

typedef signed char			INT8;
typedef unsigned char		UINT8;
typedef signed short		INT16;
typedef unsigned short		UINT16;
typedef signed long			INT32;
typedef unsigned long		UINT32;

#endif
