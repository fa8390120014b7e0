/* H8/3048 (H8/300H advanced mode) linker script for the h8300-hms (COFF) toolchain.
   The build copies the block after [DEBUG VERSION] (debug build: the program in the internal RAM,
   beside the monitor) or after [ROM VERSION] (release: the internal ROM) into MEMORY, and moves
   each stack's start to its bottom (start + length). A library area at 0xFFFFFFFF: no ROM library;
   else a module marked in ROM module selection goes to ROM_LIBR there, its variables to RAM_LIBR
   (COFF keeps 8 characters of a section name). */
OUTPUT_FORMAT("coff-h8300")
OUTPUT_ARCH(h8300h)
ENTRY("_start")
MEMORY {
	vectors : ORIGIN = 0x00FFEF10, LENGTH = 0x00000100
	rom : ORIGIN = 0x00FFF010, LENGTH = 0x00000900
	ram : ORIGIN = 0x00FFF910, LENGTH = 0x00000200
	userstack : ORIGIN = 0x00FFFB10, LENGTH = 0x100
	intestack : ORIGIN = 0x00FFFC10, LENGTH = 0x100
	LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0
}
/*
[DEBUG VERSION]
	vectors : ORIGIN = 0x00FFEF10, LENGTH = 0x00000100
	rom : ORIGIN = 0x00FFF010, LENGTH = 0x00000900
	ram : ORIGIN = 0x00FFF910, LENGTH = 0x00000200
	userstack : ORIGIN = 0x00FFFB10, LENGTH = 0x100
	intestack : ORIGIN = 0x00FFFC10, LENGTH = 0x100
	LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0
[ROM VERSION]
	vectors : ORIGIN = 0x00000000, LENGTH = 0x00000100
	rom : ORIGIN = 0x00000100, LENGTH = 0x0001FF00
	ram : ORIGIN = 0x00FFEF10, LENGTH = 0x00000C00
	userstack : ORIGIN = 0x00FFFB10, LENGTH = 0x100
	intestack : ORIGIN = 0x00FFFC10, LENGTH = 0x100
	LibraryROM : ORIGIN = 0xFFFFFFFF, LENGTH = 0
*/
SECTIONS {
	_stack = ORIGIN(userstack);
	_intestack = ORIGIN(intestack);
	.vectors : { *(.vects) } > vectors
	.text : {
		*(.text)
		*(P)
		_strings_begin = .;
		*(.strings)
		*(.rodata)
		_etext = .;
	} > rom
	.data : AT (_etext) {
		_data_start = .;
		*(.data)
		_data_end = .;
	} > ram
	.bss : {
		_bss_start = .;
		*(.bss)
		*(COMMON)
		_bss_end = .;
	} > ram
	ROM_LIBR : { *(ROM_LIBR) *(DEFAULT_) *(CONST_ST) } > LibraryROM
	RAM_LIBR : { *(RAM_LIBR) } > ram
	.stab 0 (NOLOAD) : { *(.stab) }
	.stabstr 0 (NOLOAD) : { *(.stabstr) }
}
