#!/usr/bin/env bash
# Builds everything, then runs the tests under Mono inside Xvfb.
set -e
cd "$(dirname "$0")/.."
dotnet build GarlaZa.sln -c Release -nologo -v q
out=tests/GarlaZa.Tests/bin/Release/net48
cd "$out"
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe GarlaZa.Tests.dll -parallel none -noshadow "$@"
