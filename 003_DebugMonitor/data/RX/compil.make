# Compiler options, copied to option.make by wMake.bat.
OPTIMIZE = -O0
CFLAGS = -mcpu=rx600 -Wall -I. -Imain -IInterrupt -IIORegister
ASFLAGS = -mcpu=rx600
