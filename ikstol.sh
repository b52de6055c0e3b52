#!/usr/bin/env bash
# Starts IKstol with the STM board stand-in (stubs/board.py) on a pseudo-terminal and the serial
# preload (stubs/ptyioctl.c); `./ikstol.sh test` runs the tests the same way.
set -eu
cd "$(dirname "$0")"
export BOARD_PORT=${BOARD_PORT:-/dev/ttyACM77} BOARD_LOG=$PWD/stubs/bin/board.log
mkdir -p stubs/bin
[ stubs/bin/ptyioctl.so -nt stubs/ptyioctl.c ] || gcc -shared -fPIC -o stubs/bin/ptyioctl.so stubs/ptyioctl.c -ldl
if [ "${1:-}" = test ]; then out=$BOARD_LOG; else out=/dev/stdout; dotnet build src; fi
python3 -u stubs/board.py "$BOARD_PORT" > "$out" &
board=$!
trap 'kill $board; rm -f "$BOARD_PORT"' EXIT
while [ ! -e "$BOARD_PORT" ]; do sleep 0.1; done
export LD_PRELOAD=$PWD/stubs/bin/ptyioctl.so
if [ "${1:-}" = test ]; then
    xvfb-run -a dotnet test tests
elif [ -n "${DISPLAY:-}" ]; then
    mono src/bin/Debug/net48/IKstol.exe
else
    xvfb-run -a mono src/bin/Debug/net48/IKstol.exe
fi
