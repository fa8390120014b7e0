; RX start-up: sets the stacks and the variable vector table, then calls main.
	.global	_start
	.extern	_main
	.extern	_ustack
	.extern	_istack
	.section P,"ax"
_start:
	mvtc	#_ustack, usp
	mvtc	#_istack, isp
	mvtc	#__vects_top, intb	;#_Variable_Vectors
	mvtc	#0x30000, psw
	bsr.a	_main
_exit:
	bra.b	_exit
	.section .vects,"a"
__vects_top:
	.end
