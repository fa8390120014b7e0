# Compiler options, copied to option.make by wMake.bat.
OPTIMIZE = -O0
CFLAGS = -mh -mint32 -Wall -I. -Imain -IInterrupt
ASFLAGS = -mh
