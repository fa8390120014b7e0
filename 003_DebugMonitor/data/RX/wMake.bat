#!/bin/sh
# wMake.bat: builds the project; started as "wMake.bat d|r n|r" (debug or release, build or
# rebuild). make's messages go to err.txt (shown by the monitor when not empty); the exit code is
# make's. The struct pass (StructUnionComponent) makes __Debug_/offset/wMake.bat from lines 1-11,
# line 12 (its folder appended after the "#"), line 14 and the line after "copy compil.make
# option.make": the lines keep these places. Under Mono the monitor writes text files with a UTF-8
# byte order mark, which the toolchain does not read: unbom takes it off the files that carry one.
copy() { cp "$1" "$2"; }
bom=$(printf '\357\273\277')
unbom() {
	for f in $(find . -name '*.[chsS]' -o -name '*.lds' -o -name '*.inc' -o -name '*.make' -o -name makefile); do [ "$(head -c 3 "$f")" = "$bom" ] && sed -i "1s/^$bom//" "$f"; done; }
cd "$(dirname "$0")" || exit 1 #
rm -f err.txt
unbom
if [ "$2" = "r" ]; then
	make -s clean BUILD="$1" 2>>err.txt
fi
copy compil.make option.make
make BUILD="$1" 2>>err.txt
