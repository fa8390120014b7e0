#!/usr/bin/env bash
# Starts 002 DBMDownload on the sample project (stubs/sample) for an H8 board (argument 5 = 9).
# Stand-ins: a socat pseudo-terminal pair is the serial line, stubs/board/board.py is the board,
# and bin/libptyserial.so (built from stubs/ptyserial, preloaded) lets Mono's SerialPort open the pty.
# Work files go to /tmp/dbm; after the window closes the board's memory and the result file are shown.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
work=/tmp/dbm
dotnet build 002_DBMDownload/DBMDownload.csproj -nologo -v q >/dev/null
gcc -shared -fPIC -o bin/libptyserial.so stubs/ptyserial/ptyserial.c -ldl
mkdir -p "$work"
rm -rf "$work/sample" "$work/memory.txt"
cp -r stubs/sample "$work/sample"   # sample.proj names /tmp/dbm/sample/, __Serial_.debug names /tmp/dbm/prog

socat pty,raw,echo=0,link="$work/prog" pty,raw,echo=0,link="$work/board" &
socat_pid=$!
board_pid=""
trap 'kill $board_pid $socat_pid 2>/dev/null || true' EXIT
for i in $(seq 50); do [ -e "$work/board" ] && [ -e "$work/prog" ] && break; sleep 0.1; done
python3 stubs/board/board.py --port "$work/board" --dump "$work/memory.txt" --endian big &
board_pid=$!

run=(env LD_PRELOAD="$root/bin/libptyserial.so" MONO_IOMAP=all mono DBMDownload.exe
     "$work/sample/sample.proj" 0 0 FFFF00 FFFF00 9 1 0)
cd bin/app
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a -s "-screen 0 1024x768x24" "${run[@]}"
else
  "${run[@]}"
fi
cd "$root"
kill -USR1 $board_pid; sleep 0.2
echo "--- board memory ($work/memory.txt)"
cat "$work/memory.txt"
echo "--- $work/sample/__Debug_/downloadinfo_DOWN_"
cat "$work/sample/__Debug_/downloadinfo_DOWN_"
