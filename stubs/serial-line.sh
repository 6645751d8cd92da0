#!/bin/bash
# The serial cable to a device stand-in: links DIR/PORT to one end of a pty whose other end runs
# python3 SCRIPT (its stdin/stdout are the line). Prints socat's pid; killing it ends both.
# SCRIPT's stderr goes to DIR/<script name>.log. Used by board-line.sh and wifi-line.sh.
# Usage: stubs/serial-line.sh PORT SCRIPT DIR [SCRIPT args]
set -euo pipefail
port=$1 script=$2 dir=$3
shift 3
mkdir -p "$dir"
dir=$(cd "$dir" && pwd)
link=$dir/$port
rm -f "$link"
py=$(command -v python3)
args=""
for a in "$@"; do args+=" $a"; done   # socat splits the EXEC command at spaces
socat pty,raw,echo=0,link="$link" \
    EXEC:"$py $script$args",pty,raw,echo=0 </dev/null >/dev/null 2>>"$dir/$(basename "$script" .py).log" &
pid=$!
for _ in $(seq 1 100); do
    [ -e "$link" ] && break
    kill -0 "$pid" 2>/dev/null || { echo "serial-line.sh: socat exited" >&2; exit 1; }
    sleep 0.05
done
[ -e "$link" ] || { echo "serial-line.sh: $link did not appear" >&2; kill "$pid"; exit 1; }
echo "$pid"
