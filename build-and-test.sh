#!/usr/bin/env bash
# Builds every project of Program.sln (and the native stand-ins in stubs/), then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if [ -f stubs/native/Makefile ]; then make -C stubs/native; fi
dotnet build Program.sln -c Debug
export MONO_IOMAP=all
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# The tests start from a user with no settings or saved layout yet, and the program from its own
# output folder (no shadow copy), as on a first start.
HOME="$(mktemp -d)" xvfb-run -a mono "$runner" tests/bin/Debug/net48/Program.Tests.dll -noshadow
