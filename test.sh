#!/usr/bin/env bash
# Builds the driver, the stand-in terminal, the example host and the tests, then runs the tests
# inside netns.sh's namespace.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj
dotnet build tests/AgrDrv.Tests.csproj
./netns.sh dotnet test tests/AgrDrv.Tests.csproj --no-build
