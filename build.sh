#!/usr/bin/env bash
# Builds every project listed in projects.txt, then runs every test project among them.
#   bash build.sh            build and test
#   bash build.sh --no-test  build only
set -uo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all DOTNET_USE_POLLING_FILE_WATCHER=1
mapfile -t projects < <(grep -v '^\s*#' projects.txt | sed '/^\s*$/d')
mkdir -p obj
{
  echo '<Solution>'
  for p in "${projects[@]}"; do echo "  <Project Path=\"../$p\" />"; done
  echo '</Solution>'
} > obj/All.slnx
dotnet build obj/All.slnx -c Release || exit 1
[ "${1:-}" = "--no-test" ] && exit 0
rc=0 passed=0 failed=0
for p in "${projects[@]}"; do
  case "$p" in tests/*) ;; *) continue ;; esac
  out=$(dotnet test "$p" -c Release --no-build 2>&1); r=$?
  echo "$out"
  [ $r -eq 0 ] || rc=1
  passed=$((passed + $(echo "$out" | grep -o 'Passed: *[0-9]*' | awk '{s+=$2} END {print s+0}')))
  failed=$((failed + $(echo "$out" | grep -o 'Failed: *[0-9]*' | awk '{s+=$2} END {print s+0}')))
done
bash host/stop.sh
echo "$passed passed, $failed failed"
exit $rc
