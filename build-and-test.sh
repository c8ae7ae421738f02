#!/usr/bin/env bash
# Builds every project of Program.sln (and the native stand-ins in stubs/), then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if [ -f stubs/native/Makefile ]; then make -C stubs/native; fi
dotnet build Program.sln -c Debug
export MONO_IOMAP=all
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Program.Tests.dll
