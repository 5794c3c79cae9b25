#!/usr/bin/env bash
# Builds every project listed in projects.txt, then runs every test project among them.
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all
mapfile -t projects < <(grep -v '^\s*#' projects.txt | sed '/^\s*$/d')
mkdir -p obj
{
  echo '<Solution>'
  for p in "${projects[@]}"; do echo "  <Project Path=\"../$p\" />"; done
  echo '</Solution>'
} > obj/All.slnx
dotnet build obj/All.slnx -c Release
[ "${1:-}" = "--no-test" ] && exit 0
rc=0
for p in "${projects[@]}"; do
  case "$p" in tests/*) dotnet test "$p" -c Release --no-build || rc=1 ;; esac
done
exit $rc
