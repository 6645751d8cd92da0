#!/bin/bash
# Stands in for the serial line to the WiFi module: links DIR/COM3 to one end of a pty whose other
# end runs wifi.py (the WiFi-module stand-in). Prints socat's pid. wifi.py's stderr goes to DIR/wifi.log.
# Usage: stubs/wifi-line.sh DIR [wifi.py settings, e.g. --ap Lab/secret123 --ap Guest]
set -euo pipefail
dir=${1:?usage: wifi-line.sh DIR [wifi.py args]}
shift
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$dir"
dir=$(cd "$dir" && pwd)
link=$dir/COM3
rm -f "$link"
py=$(command -v python3)
args=""
for a in "$@"; do args+=" $a"; done   # socat splits the EXEC command at spaces
socat pty,raw,echo=0,link="$link" \
    EXEC:"$py $here/wifi.py$args",pty,raw,echo=0 </dev/null >/dev/null 2>>"$dir/wifi.log" &
pid=$!
for _ in $(seq 1 100); do
    [ -e "$link" ] && break
    kill -0 "$pid" 2>/dev/null || { echo "wifi-line.sh: socat exited" >&2; exit 1; }
    sleep 0.05
done
[ -e "$link" ] || { echo "wifi-line.sh: $link did not appear" >&2; kill "$pid"; exit 1; }
echo "$pid"
