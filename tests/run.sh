#!/bin/bash
# Builds and runs the tests under Xvfb with the environment the program runs in (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/build.sh
export MONO_IOMAP=all LANG=en_US.UTF-8
unset LC_ALL
grep -qs 'name="CurLang"' "$HOME/.mono/registry/CurrentUser/mui/values.xml" || sh stubs/Language.exe 1033
export LD_PRELOAD="$PWD/stubs/libptyshim.so"
export LD_LIBRARY_PATH="$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
# the printer port's page folder and the power switch file (stubs/PlatformAPI.cs), kept per run
out=$(mktemp -d)
trap 'rm -rf "$out"' EXIT
export MASKFIT_PRINTER_DIR="$out/printer" MASKFIT_POWSW="$out/powsw"
mkdir -p "$MASKFIT_PRINTER_DIR"
rc=0
xvfb-run -a dotnet test tests/MaskFit.Tests/MaskFit.Tests.csproj -c Release --logger "console;verbosity=normal" "$@" 2>&1 | tee "$out/log" || rc=$?
passed=$(grep -oP '^\s*Passed:\s*\K[0-9]+' "$out/log" | tail -1 || true)
failed=$(grep -oP '^\s*Failed:\s*\K[0-9]+' "$out/log" | tail -1 || true)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc
