/* RX linker script template: the debug version runs from RAM, the ROM version from flash. */
MEMORY {
	RAM : ORIGIN = 0x00001000, LENGTH = 0x00014000
	userstack : ORIGIN = 0x00015000, LENGTH = 0x800
	intestack : ORIGIN = 0x00015800, LENGTH = 0x800
	LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0
	VECT : ORIGIN = 0x00016000, LENGTH = 0x400
	FIXEDVECT : ORIGIN = 0xFFFFFF80, LENGTH = 0x80
}
/*
[DEBUG VERSION]
	RAM : ORIGIN = 0x00001000, LENGTH = 0x00014000
	userstack : ORIGIN = 0x00015000, LENGTH = 0x800
	intestack : ORIGIN = 0x00015800, LENGTH = 0x800
	LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0
	VECT : ORIGIN = 0x00016000, LENGTH = 0x400
	FIXEDVECT : ORIGIN = 0xFFFFFF80, LENGTH = 0x80
[ROM VERSION]
	RAM : ORIGIN = 0x00001000, LENGTH = 0x00014000
	userstack : ORIGIN = 0x00015000, LENGTH = 0x800
	intestack : ORIGIN = 0x00015800, LENGTH = 0x800
	LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0
	VECT : ORIGIN = 0xFFF80000, LENGTH = 0x400
	FIXEDVECT : ORIGIN = 0xFFFFFF80, LENGTH = 0x80
*/
ENTRY(_start)
SECTIONS
{
	.vects : { KEEP(*(.vects)) } > VECT
	.fvectors : { KEEP(*(.fvectors)) } > FIXEDVECT
	P : { ___start_P = .; *(.text) *(P) ___stop_P = .; } > RAM
	C : { *(.rodata) *(C) } > RAM
	D : { *(.data) *(D) } > RAM
	B : { *(.bss) *(B) *(COMMON) } > RAM
	.ustack : { _ustack = . + LENGTH(userstack); } > userstack
	.istack : { _istack = . + LENGTH(intestack); } > intestack
}
