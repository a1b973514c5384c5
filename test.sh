#!/usr/bin/env bash
# Builds Pin, its stand-ins and its tests, then runs the tests under Mono inside Xvfb.
# Ends with one line "N passed, N failed" and fails when a test fails.
set -e
cd "$(dirname "$0")"
dotnet build stubs/StatServer/StatServer.csproj -nologo -v q
dotnet build tests/Pin.Tests/Pin.Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
xvfb-run -a mono "$runner" tests/Pin.Tests/bin/Debug/net48/Pin.Tests.dll -parallel none -noshadow | tee /tmp/pin-tests.log
code=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*' /tmp/pin-tests.log | tail -1 | tr -dc '0-9,')
IFS=, read -r total errors failed <<< "$summary"
echo "$(( ${total:-0} - ${failed:-0} - ${errors:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
exit $code
