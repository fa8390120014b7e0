#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono (with Xvfb when no display is set).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build All.sln -nologo -v q
# Preloaded into the test run only: lets Mono's SerialPort open the socat pty (stubs/ptyserial).
gcc -shared -fPIC -o bin/libptyserial.so stubs/ptyserial/ptyserial.c -ldl
# The console runner is copied beside the tests so that Application.StartupPath is the test folder,
# which holds the programs and their data folders as the application folder does.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* bin/tests/
export MONO_IOMAP=all
# A hang fails the run after 40 minutes instead of holding CI.
run=(timeout 2400 env LD_PRELOAD="$PWD/bin/libptyserial.so" mono bin/tests/xunit.console.exe bin/tests/Tests.dll -parallel none "$@")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}")
status=0
"${run[@]}" | tee bin/tests/last.log || status=$?
# The closing line in the plain form: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' bin/tests/last.log |
  awk '{ print "tests: " $1 - $2 - $3 " passed, " $2 + $3 " failed" }'
exit $status
