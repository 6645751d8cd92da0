#!/bin/bash
# Stands in for the serial cable to the instrument's controller board: links DIR/COM1 to one
# end of a pty whose other end runs board.py (the board stand-in). Prints socat's pid.
# Usage: stubs/board-line.sh DIR [board.py settings, e.g. --ambient=3000 --fitfactor=200]
# The BOARD_* environment variables (see board.py) pass through to board.py; its stderr
# (POFF/REBOOT notes) goes to DIR/board.log.
set -euo pipefail
dir=${1:?usage: board-line.sh DIR [board.py args]}
shift
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$dir"
dir=$(cd "$dir" && pwd)
link=$dir/COM1
rm -f "$link"
py=$(command -v python3)
args=""
for a in "$@"; do args+=" $a"; done   # socat splits the EXEC command at spaces
socat pty,raw,echo=0,link="$link" \
    EXEC:"$py $here/board.py$args",pty,raw,echo=0 </dev/null >/dev/null 2>>"$dir/board.log" &
pid=$!
for _ in $(seq 1 100); do
    [ -e "$link" ] && break
    kill -0 "$pid" 2>/dev/null || { echo "board-line.sh: socat exited" >&2; exit 1; }
    sleep 0.05
done
[ -e "$link" ] || { echo "board-line.sh: $link did not appear" >&2; kill "$pid"; exit 1; }
echo "$pid"
