#!/bin/bash
# Stands in for the serial line to the WiFi module: links DIR/COM3 to one end of a pty whose other
# end runs wifi.py (the WiFi-module stand-in). Prints socat's pid. wifi.py's stderr goes to DIR/wifi.log.
# Usage: stubs/wifi-line.sh DIR [wifi.py settings, e.g. --ap Lab/secret123 --ap Guest]
here=$(cd "$(dirname "$0")" && pwd)
exec bash "$here/serial-line.sh" COM3 "$here/wifi.py" "${1:?usage: wifi-line.sh DIR [wifi.py args]}" "${@:2}"
