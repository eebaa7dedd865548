#!/bin/bash
# Starts the updater with the target-board stand-in (stubs/board) on a socat pty pair, and stops
# the stand-in and socat when the updater is closed. The updater's end of the pair is linked at
# PORT (default /dev/ttyUSB9, where Mono lists serial ports; making it there needs root), and the
# stand-in writes each image it programs into FOLDER (default ./images).
# Usage: bash start.sh [PORT] [FOLDER]
set -e
cd "$(dirname "$0")"
port=${1:-/dev/ttyUSB9}
images=$(realpath -m "${2:-images}")
link=$(mktemp -d)

gcc -shared -fPIC -o stubs/libptyioctl.so stubs/ptyioctl.c -ldl
dotnet build -v q -nologo stubs/board/board.csproj
dotnet build -v q -nologo vxboot/vxboot.csproj
export LD_PRELOAD=$PWD/stubs/libptyioctl.so MONO_IOMAP=all

socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$link/board" &
trap 'kill $(jobs -p); wait; rm -rf "$link"' EXIT
while [ ! -e "$link/board" ] || [ ! -e "$port" ]; do sleep 0.1; done
mono stubs/board/bin/Debug/net48/board.exe "$link/board" "$images" &

# The updater keeps its settings in xboot.ini in its working directory.
cd vxboot/bin/Debug/net48
mono vxboot.exe
