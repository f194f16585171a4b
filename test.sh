#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono (windows under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ElmelioDts.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# The log and Mono's registry store (the regular expression editor's tests write the host's setup key) live in a temporary folder removed on exit.
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
log="$tmp/tests.log"
export MONO_REGISTRY_PATH="$tmp/registry"
set +e
# A window test that waits on a dialog that never comes fails the run instead of hanging it.
timeout 1800 xvfb-run -a mono "$runner" tests/Elmelio.Dts.Tests/bin/Debug/net48/Elmelio.Dts.Tests.dll -noshadow -parallel none | tee "$log"
status=${PIPESTATUS[0]}
set -e
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -1 | awk -F'[:,] *' '{ printf "%d passed, %d failed, %d skipped\n", $2-$6-$8-$4, $6+$4, $8 }'
exit $status
