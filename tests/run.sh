#!/usr/bin/env bash
# Builds SCAN, the OCR settings program and the tests, and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")/SCAN.Tests"
dotnet build -nologo -v q
export MONO_IOMAP=all
runner="$(dotnet nuget locals global-packages -l | sed 's/^[^/]*//')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
status=0
timeout 20m xvfb-run -a mono "$runner" bin/Debug/net48/SCAN.Tests.dll -noappdomain -parallel none -xml bin/results.xml "$@" < /dev/null || status=$?
sed -n 's/.*<assembly .* passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' bin/results.xml
exit $status
