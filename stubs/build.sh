#!/bin/bash
# Builds the native stand-ins in stubs/ (see README): the pty ioctl shim that lets Mono open a pty as a serial port.
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o libptyshim.so ptyshim.c -ldl
