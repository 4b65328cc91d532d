#!/usr/bin/env bash
# Starts the program with its stand-ins: the SQL Server stand-in, the stand-in for the product's
# web service, then the program under Mono, in a virtual display when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

stubs/SqlServer/start.sh
stubs/ProductService/start.sh

dotnet build AspxFormsGen45ProPlus/AspxFormsGen45ProPlus.csproj -c Release -nologo -v q
program=AspxFormsGen45ProPlus/bin/Release/net48/AspxFormsGen45ProPlus.exe

if [ -n "${DISPLAY:-}" ]; then
    exec mono "$program"
else
    exec xvfb-run -a mono "$program"
fi
