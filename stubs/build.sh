#!/bin/bash
# Builds the native stand-ins in stubs/ (see README): the pty ioctl shim that lets Mono open a pty as a serial port,
# and libiphlpapi.so, the IP Helper stand-in that Network.cs calls (found by Mono through LD_LIBRARY_PATH=stubs).
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o libptyshim.so ptyshim.c -ldl
gcc -shared -fPIC -O2 -o libiphlpapi.so iphlpapi.c
