#!/usr/bin/env bash
# Builds the library, the program and the tests, starts the stand-ins, and runs every
# test under Mono inside a virtual X display. The last line is "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

stubs/SqlServer/start.sh || { echo "0 passed, 1 failed"; exit 1; }
stubs/ProductService/start.sh || { echo "0 passed, 1 failed"; exit 1; }

dotnet build tests/Tests.csproj -c Release -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
results=$(mktemp)
xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -xml "$results"
status=$?

total=$(grep -o 'total="[0-9]*"' "$results" | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' "$results" | head -1 | grep -o '[0-9]*')
passed=$(grep -o 'passed="[0-9]*"' "$results" | head -1 | grep -o '[0-9]*')
rm -f "$results"
echo "${passed:-0} passed, ${failed:-1} failed"
[ "$status" -eq 0 ] && [ "${failed:-1}" -eq 0 ]
