/* EmbedFunction.c: a function of the embedded-function project, built beside its parent project */
#include "type_def.h"
#include "iodefine.h"

UINT16 EmbedFunction(UINT16 value);

UINT16 EmbedFunction(UINT16 value)
{
	return (UINT16)(value + 1);
}
