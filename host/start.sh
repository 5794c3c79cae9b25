#!/usr/bin/env bash
# Web host for the Mono parts: MariaDB (own data folder), the databases of host/databases.txt
# (re-created at every start), the SQL Server stand-in, then one fastcgi-mono-server4 per web root
# of host/sites.txt behind nginx, each on its own port of 127.0.0.1.
#   host/sites.txt:      <name> <port> <web root, from the repo root> [<url>=<folder served there> ...]
#   host/databases.txt:  <database> <sql file> [<sql file> ...]
set -euo pipefail
cd "$(dirname "$0")/.."
top=$PWD
run=$top/host/run
export MONO_IOMAP=all
mkdir -p "$run/tmp"
exec 9>"$run/start.lock"
flock 9
bash host/stop.sh >/dev/null 2>&1 || true
lines() { grep -v '^\s*#' "$1" | sed '/^\s*$/d' || true; }
wait_port() { for _ in $(seq 1 ${3:-120}); do (echo >"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.5; done; echo "$2 did not start on port $1" >&2; return 1; }

# MariaDB on 127.0.0.1:3306, user root without password
sock=$run/mysql.sock
if [ ! -d "$run/mysql/mysql" ]; then
  mariadb-install-db --user=root --datadir="$run/mysql" --auth-root-authentication-method=normal >"$run/mysql-install.log" 2>&1
fi
mariadbd --user=root --datadir="$run/mysql" --socket="$sock" --port=3306 --bind-address=127.0.0.1 \
  --pid-file="$run/mysql.pid" --log-error="$run/mysql.log" --character-set-server=utf8mb4 \
  --collation-server=utf8mb4_general_ci --lower-case-table-names=1 >/dev/null 2>&1 9>&- &
wait_port 3306 MariaDB
sql() { mariadb -uroot --socket="$sock" "$@"; }
sql -e "CREATE USER IF NOT EXISTS root@'127.0.0.1'; GRANT ALL ON *.* TO root@'127.0.0.1' WITH GRANT OPTION;"
lines host/databases.txt | while read -r db files; do
  sql -e "DROP DATABASE IF EXISTS \`$db\`; CREATE DATABASE \`$db\`;"
  for f in $files; do sql "$db" < "$f"; done
done

# SQL Server stand-in (TDS) on 127.0.0.1:14330
tds=stubs/SqlServer/bin/Release/net10.0/SqlServer.dll
if [ -f "$tds" ]; then
  nohup dotnet "$top/$tds" 14330 >"$run/sqlserver.log" 2>&1 9>&- &
  echo $! >"$run/sqlserver.pid"
  wait_port 14330 "SQL Server stand-in"
fi

# fastcgi-mono-server4 per web root, nginx in front
conf=$run/nginx.conf
cat >"$conf" <<NGINX
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_max_body_size 64m;
  client_body_temp_path $run/tmp/body; fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy; uwsgi_temp_path $run/tmp/uwsgi; scgi_temp_path $run/tmp/scgi;
  fastcgi_read_timeout 300;
NGINX
lines host/sites.txt | while read -r name port root folders; do
  fport=$((port + 1000))
  nohup fastcgi-mono-server4 --applications="/:$top/$root" --socket="tcp:127.0.0.1:$fport" \
    --logfile="$run/$name-fastcgi.log" --loglevels=Standard >"$run/$name.log" 2>&1 9>&- &
  echo $! >"$run/$name.pid"
  cat >>"$conf" <<NGINX
  server {
    listen 127.0.0.1:$port;
    root $top/$root;
$(for f in $folders; do echo "    location ${f%%=*} { alias $top/${f#*=}; }"; done)
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fport;
      charset utf-8; # Mono leaves the charset out of Content-Type; the sites answer in UTF-8 (their responseEncoding)
    }
  }
NGINX
done
echo "}" >>"$conf"
lines host/sites.txt | while read -r name port root; do wait_port $((port + 1000)) "$name (fastcgi)" 240; done
nginx -c "$conf" -p "$run" 9>&-
lines host/sites.txt | while read -r name port root; do wait_port "$port" "$name (nginx)"; done
echo "web host started"
