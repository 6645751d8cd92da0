#!/bin/bash
# Starts the program on this machine with its stand-ins (see README):
#   the controller board on COM1, a pty pair for the PC-tool serial link (COM2; the PC-tool stand-in
#   stubs/pctool.py opens run/COM2-pc), the WiFi module on COM3, the aerosol-generator listener on
#   127.0.0.1, the SD-card and USB folders and the power-switch file; then runs MaskFit.exe with mono
#   (under xvfb-run when no DISPLAY is set) and stops what it started when the program exits.
# Usage: bash stubs/start.sh [board.py settings, e.g. --ambient=3000 --fitfactor=200]
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run=${MASKFIT_RUN:-$root/run}
exe=$root/src/bin/Release/net48/MaskFit.exe
mkdir -p "$run"

[ -f "$root/stubs/libptyshim.so" ] && [ -f "$root/stubs/libiphlpapi.so" ] || bash "$root/stubs/build.sh"
[ -f "$exe" ] || dotnet build "$root/src/MaskFit.csproj" -c Release

pids=()
cleanup() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; }
trap cleanup EXIT

# SD card, USB stick and the power switch (1 released, 0 pressed).
mkdir -p /Storage_Card "/Hard Disk" "$run/printer"
export MASKFIT_POWSW=${MASKFIT_POWSW:-$run/powsw}
export MASKFIT_PRINTER_DIR=${MASKFIT_PRINTER_DIR:-$run/printer}
echo 1 > "$MASKFIT_POWSW"

pids+=("$(bash "$root/stubs/board-line.sh" "$run" "$@")")
pids+=("$(bash "$root/stubs/wifi-line.sh" "$run")")
rm -f "$run/COM2" "$run/COM2-pc"
socat pty,raw,echo=0,link="$run/COM2" pty,raw,echo=0,link="$run/COM2-pc" & pids+=($!)
# The generator listens at the port the saved settings name (the default settings' 5001 before any save).
port=$(grep -o '"GeneratorPort" *: *[0-9]*' /Storage_Card/Settings.json 2>/dev/null | grep -o '[0-9]*$' || true)
python3 "$root/stubs/generator.py" --port "${GENERATOR_PORT:-${port:-5001}}" >"$run/generator.log" 2>&1 & pids+=($!)
for _ in $(seq 1 100); do [ -e "$run/COM2" ] && break; sleep 0.05; done

# The device's English culture (en-US), in which the program writes and reads back its dates.
export MONO_IOMAP=all LANG=en_US.UTF-8
unset LC_ALL
# The host's UI language (HKCU\MUI CurLang) is English, 1033, until Setup chooses another.
grep -qs 'name="CurLang"' "$HOME/.mono/registry/CurrentUser/mui/values.xml" || sh "$root/stubs/Language.exe" 1033
export LD_PRELOAD=$root/stubs/libptyshim.so
export LD_LIBRARY_PATH=$root/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}   # libiphlpapi.so for iphlpapi.dll
export PATH=$root/stubs:$PATH
cd "$run"
if [ -n "${DISPLAY:-}" ]; then
  mono "$exe"
else
  # On the device every window fills the 800x480 screen; a kiosk window manager does that here when installed.
  xvfb-run -a -s "-screen 0 800x480x24" bash -c \
    '{ command -v matchbox-window-manager >/dev/null && matchbox-window-manager -use_titlebar no & } ; exec mono "$0"' "$exe"
fi
