#!/usr/bin/env bash
# Starts 003 DebugMonitor with the H8 sample program stubs/dmsample (main.c built for H8/300H with
# h8300-hms-gcc at 0x1000: main.mot and its line table __Debug_/__usertext_.a2l), opened from the
# project menu as dmsample.proj.
# Stand-ins: a socat pseudo-terminal pair is the serial line (/tmp/dbm/prog, as the project's
# __Debug_/__Serial_.debug names it), stubs/board/board.py is the board, and
# bin/libptyserial.so (built from stubs/ptyserial, preloaded) lets Mono's SerialPort open the pty.
# With --no-board neither socat nor the board is started (the program's own messages); with --rx
# the board answers with RX registers.
# After the window closes the board's memory is shown and socat and the board are stopped.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
work=/tmp/dbm
board=yes
board_options="--endian big"
[ "${1:-}" = "--no-board" ] && board=no
# --rx: the board keeps an RX register file (little endian), for an RX project made in the program.
[ "${1:-}" = "--rx" ] && board_options="--endian little --mcu rx"
dotnet build 002_DBMDownload/DBMDownload.csproj -nologo -v q >/dev/null
dotnet build 003_DebugMonitor/DebugMonitor.csproj -nologo -v q >/dev/null
gcc -shared -fPIC -o bin/libptyserial.so stubs/ptyserial/ptyserial.c -ldl
mkdir -p "$work"
rm -rf "$work/dmsample" "$work/dm-memory.txt"
cp -r stubs/dmsample "$work/dmsample"   # its line table names /tmp/dbm/dmsample/main.c

# The sample project in the project menu (line 4: the H8 record of the MCU list).
mkdir -p bin/app/project
printf 'Debug Monitor\n%s/dmsample/\nmain.abs\n%s\n' "$work" "$(head -1 bin/app/__MpuType_.info | tr -d '\r')" \
  > bin/app/project/dmsample.proj
grep -qx 'dmsample.proj' bin/app/project/__project.menu 2>/dev/null || echo 'dmsample.proj' >> bin/app/project/__project.menu

socat_pid=""
board_pid=""
trap 'kill $board_pid $socat_pid 2>/dev/null || true' EXIT
if [ $board = yes ]; then
  socat pty,raw,echo=0,ignoreeof,link="$work/prog" pty,raw,echo=0,link="$work/board" &
  socat_pid=$!
  for i in $(seq 50); do [ -e "$work/board" ] && [ -e "$work/prog" ] && break; sleep 0.1; done
  python3 stubs/board/board.py --port "$work/board" --dump "$work/dm-memory.txt" $board_options &
  board_pid=$!
fi

# make finds the cross compiler stand-ins on PATH (Build menu).
export PATH="$root/stubs/h8tools:$PATH"
run=(env LD_PRELOAD="$root/bin/libptyserial.so" MONO_IOMAP=all mono DebugMonitor.exe)
cd bin/app
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a -s "-screen 0 1024x768x24" "${run[@]}"
else
  "${run[@]}"
fi
cd "$root"
if [ $board = yes ]; then
  kill -USR1 $board_pid; sleep 0.2
  echo "--- board memory ($work/dm-memory.txt)"
  cat "$work/dm-memory.txt"
fi
