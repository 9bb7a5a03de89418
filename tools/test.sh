#!/usr/bin/env bash
# Builds everything, starts the site on 127.0.0.1 for the job tests, runs every test, stops the site.
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
tools/build.sh || exit 1
tools/start.sh || { tools/stop.sh; exit 1; }
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
    tests/bin/Debug/net48/Welririx.AssetManagement.AgencyDefined.Tests.dll -noshadow "$@"
rc=$?
tools/stop.sh
exit $rc
