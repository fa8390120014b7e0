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
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/bin/libptyserial.so" mono bin/tests/xunit.console.exe bin/tests/Tests.dll -parallel none "$@"
fi
exec env LD_PRELOAD="$PWD/bin/libptyserial.so" mono bin/tests/xunit.console.exe bin/tests/Tests.dll -parallel none "$@"
