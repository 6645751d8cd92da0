#!/bin/bash
# Builds and runs the tests under Xvfb with the environment the program runs in (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all LANG=C.UTF-8 LC_ALL=C.UTF-8
export LD_PRELOAD="$PWD/stubs/libptyshim.so"
# the printer port's page folder and the power switch file (stubs/PlatformAPI.cs), kept per run
out=$(mktemp -d)
trap 'rm -rf "$out"' EXIT
export MASKFIT_PRINTER_DIR="$out/printer" MASKFIT_POWSW="$out/powsw"
mkdir -p "$MASKFIT_PRINTER_DIR"
xvfb-run -a dotnet test tests/MaskFit.Tests/MaskFit.Tests.csproj -c Release --logger "console;verbosity=normal" "$@"
