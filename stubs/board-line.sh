#!/bin/bash
# Stands in for the serial cable to the instrument's controller board: links DIR/COM1 to one
# end of a pty whose other end runs board.py (the board stand-in). Prints socat's pid.
# Usage: stubs/board-line.sh DIR [board.py settings, e.g. --ambient=3000 --fitfactor=200]
# The BOARD_* environment variables (see board.py) pass through to board.py; its stderr
# (POFF/REBOOT notes) goes to DIR/board.log.
here=$(cd "$(dirname "$0")" && pwd)
exec bash "$here/serial-line.sh" COM1 "$here/board.py" "${1:?usage: board-line.sh DIR [board.py args]}" "${@:2}"
