#!/usr/bin/env bash
# Builds the program, starts the service stand-in unless one already answers on its port, then
# runs the program with mono (under Xvfb where there is no display), and stops the stand-in it
# started when the program ends. Arguments go to the program, for instance /uninstall.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/iCurrency_Desktop.csproj -c Release -nologo -v q

if ! (exec 3<>/dev/tcp/127.0.0.1/8731) 2>/dev/null; then
    dotnet build stubs/Service/Service.csproj -c Release -nologo -v q
    dotnet stubs/Service/bin/Release/net10.0/Service.dll --urls http://localhost:8731 > /tmp/icurrency-stand-in.log 2>&1 &
    service=$!
    trap 'kill $service' EXIT
    for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/8731) 2>/dev/null && break; sleep 1; done
fi

if [ -n "${DISPLAY:-}" ]; then
    mono src/bin/Release/net48/iCurrency_Desktop.exe "$@"
else
    xvfb-run -a -s "-screen 0 1024x768x24" mono src/bin/Release/net48/iCurrency_Desktop.exe "$@"
fi
