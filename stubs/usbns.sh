#!/bin/sh
# usbns.sh - runs a command (its arguments) as if the USB board stand-in were a Realtek USB device.
# In a private mount namespace (unshare -m, needs root) a temp folder is bind-mounted over /sys/class/tty holding
# ttyACM0..ttyACM9, each with device -> <dir>/usb/1-1/1-1:1.0 and <dir>/usb/1-1/idVendor 0bda, idProduct 8730,
# so the command sees any /dev/ttyACMn (e.g. stubs/board.py --link /dev/ttyACM0 --nand ...) as VID 0bda PID 8730.
# Use: stubs/usbns.sh mono ImageTool.exe
set -e
dir=$(mktemp -d)
trap 'rm -rf "$dir"' EXIT
mkdir -p "$dir/usb/1-1/1-1:1.0" "$dir/tty"
echo 0bda > "$dir/usb/1-1/idVendor"
echo 8730 > "$dir/usb/1-1/idProduct"
for n in 0 1 2 3 4 5 6 7 8 9; do
    mkdir "$dir/tty/ttyACM$n"
    ln -s "$dir/usb/1-1/1-1:1.0" "$dir/tty/ttyACM$n/device"
done
unshare -m sh -c 'mount --bind "$0" /sys/class/tty && exec "$@"' "$dir/tty" "$@"
