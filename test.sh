#!/bin/bash
# Builds every part and runs the tests under Mono; the last line reads "N passed, F failed".
set -o pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build QG40NConfigurator.slnx -v q -nologo || exit 1
RUNNER=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
xvfb-run -a mono "$RUNNER" tests/bin/Debug/net48/Tests.dll -noshadow | tee /tmp/qg40n-tests.log
status=${PIPESTATUS[0]}
total=$(grep -a -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*' /tmp/qg40n-tests.log | tail -1)
n=$(echo "$total" | sed 's/Total: \([0-9]*\).*/\1/'); e=$(echo "$total" | sed 's/.*Errors: \([0-9]*\).*/\1/'); f=$(echo "$total" | sed 's/.*Failed: \([0-9]*\)/\1/')
echo "$((n - f - e)) passed, $((f + e)) failed"
exit $status
