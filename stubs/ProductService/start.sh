#!/usr/bin/env bash
# Builds the stand-in for the product's web service and starts it in the background on
# 127.0.0.1:8733, unless something already listens there. Returns once the port answers.
set -euo pipefail
cd "$(dirname "$0")"

listening() { (exec 3<>/dev/tcp/127.0.0.1/8733) 2>/dev/null; }

if listening; then
    exit 0
fi

dotnet build ProductService.csproj -c Release -nologo -v q -o bin/out >/dev/null
setsid nohup dotnet bin/out/ProductService.dll >bin/ProductService.log 2>&1 < /dev/null &

for _ in $(seq 1 50); do
    if listening; then
        exit 0
    fi
    sleep 0.2
done
echo "The ProductService stand-in did not start; see stubs/ProductService/bin/ProductService.log" >&2
exit 1
