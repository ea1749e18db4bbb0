#!/usr/bin/env bash
# Builds the solution and runs all tests under Xvfb, with openbox as window manager so that a
# window can be minimised. The stand-in (stubs/) must be running on 127.0.0.1:8080.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build LORRONO.sln -nologo -v q
cd tests/LORRONO.Tests/bin/Debug/net48
MONO_IOMAP=all STORAGE_EMULATOR_HOST=127.0.0.1:8080 xvfb-run -a -s "-screen 0 1024x768x24" \
  sh -c 'openbox >/dev/null 2>&1 & exec mono xunit.console.exe LORRONO.Tests.dll'
