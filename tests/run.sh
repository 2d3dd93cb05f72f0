#!/usr/bin/env bash
# Builds SCAN, the OCR settings program and the tests, and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")/SCAN.Tests"
dotnet build -nologo -v q
export MONO_IOMAP=all
runner="$(dotnet nuget locals global-packages -l | sed 's/^[^/]*//')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a mono "$runner" bin/Debug/net48/SCAN.Tests.dll -noshadow -parallel none "$@"
