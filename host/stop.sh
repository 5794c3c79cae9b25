#!/usr/bin/env bash
# Stops what host/start.sh started and waits until it is gone.
cd "$(dirname "$0")/run" 2>/dev/null || exit 0
[ -f nginx.pid ] && nginx -c "$PWD/nginx.conf" -p "$PWD" -s stop 2>/dev/null
[ -f mysql.pid ] && mariadb-admin -uroot --socket="$PWD/mysql.sock" shutdown 2>/dev/null
for f in *.pid; do
  [ -f "$f" ] || continue
  kill "$(cat "$f")" 2>/dev/null; rm -f "$f"
done
top=$(cd .. && cd .. && pwd)
pkill -f "fastcgi-mono-server4.exe --applications=/:$top/" 2>/dev/null
for _ in $(seq 1 60); do
  pgrep -f "fastcgi-mono-server4.exe --applications=/:$top/|mariadbd --user=root --datadir=$PWD|nginx -c $PWD|dotnet $top/stubs/SqlServer" >/dev/null || break
  sleep 0.5
done
exit 0
