; H8/3048 start-up: stack, initialised data copied from ROM, .bss cleared, then main.
	.h8300h
	.section .vects
	.long	_start			; reset vector
	.section .text
	.global	_start
_start:
	mov.l	#_stack,er7
	mov.l	#_etext,er0
	mov.l	#_data_start,er1
	mov.l	#_data_end,er2
copy_data:
	cmp.l	er2,er1
	bhs	clear_bss
	mov.b	@er0+,r3l
	mov.b	r3l,@er1
	adds	#1,er1
	bra	copy_data
clear_bss:
	mov.l	#_bss_end,er2
	sub.b	r3l,r3l
	mov.l	#_bss_start,er1
clear_loop:
	cmp.l	er2,er1
	bhs	start_main
	mov.b	r3l,@er1
	adds	#1,er1
	bra	clear_loop
start_main:
	jsr	@_main
exit:
	sleep
	bra	exit
