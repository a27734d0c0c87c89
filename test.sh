#!/bin/bash
# Builds everything and runs every test under Mono and Xvfb; the last line reads "P passed, F failed".
cd "$(dirname "$0")"
dotnet build BradeVel.Drivers.sln -v q -nologo || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
MONO_IOMAP=all xvfb-run -a timeout -k 10 300 mono "$runner" tests/bin/Debug/BradeVel.Drivers.Tests.dll -noshadow -noappdomain 2>&1 | tee "$out"
summary=$(grep -E "Total: [0-9]+" "$out" | tail -1)
rm -f "$out"
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
n() { echo "$summary" | sed -E "s/.*$1: ([0-9]+).*/\1/"; }
total=$(n Total); errors=$(n Errors); failed=$(n Failed); skipped=$(n Skipped)
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed"
[ $((errors + failed)) -eq 0 ]
