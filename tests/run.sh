#!/usr/bin/env bash
# Builds the program, the service stand-in and the tests, starts the stand-in, runs the tests
# with mono under Xvfb in a home folder of their own (registry and application folder), and
# stops the stand-in by its process id.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/Service/Service.csproj -c Release -nologo -v q
dotnet build tests/iCurrency_Desktop.Tests.csproj -c Release -nologo -v q
console="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"

dotnet stubs/Service/bin/Release/net10.0/Service.dll --urls http://localhost:8731 > /tmp/icurrency-stand-in.log 2>&1 &
service=$!
trap 'kill $service' EXIT
for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/8731) 2>/dev/null && break; sleep 1; done

home=$(mktemp -d)
HOME="$home" xvfb-run -a mono "$console" tests/bin/Release/net48/iCurrency_Desktop.Tests.dll -noshadow -parallel none
