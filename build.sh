#!/usr/bin/env bash
# Builds the three libraries and the tests with the .NET SDK (net48);
# "./build.sh test" then runs every test under Mono with the NUnit console runner.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Libraries.slnx -c Release -nologo -v q
if [ "$1" = test ]; then
  cd tests/bin/Release/net48
  mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.22.0/tools/nunit3-console.exe" \
    Tests.dll --inprocess --noresult --labels=Off
fi
