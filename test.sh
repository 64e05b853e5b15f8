#!/bin/sh
# Builds the board stand-in's pty shim, then builds and runs the tests under Xvfb, in a mount namespace where the
# USB board stand-in's ports are seen as the Realtek USB device (stubs/usbns.sh, needs root).
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl
exec stubs/usbns.sh env LD_PRELOAD="$PWD/stubs/ptyshim.so" xvfb-run -a dotnet test tests/ImageTool.Tests "$@"
