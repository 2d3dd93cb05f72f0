#!/usr/bin/env bash
# Builds the OCR settings program and starts it on the X display (under Xvfb where there is none).
# The reading configuration file is saved beside OcrSettings.exe.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build -nologo -v q
if [ -n "$DISPLAY" ]; then exec mono bin/Debug/net48/OcrSettings.exe; fi
exec xvfb-run -a mono bin/Debug/net48/OcrSettings.exe
