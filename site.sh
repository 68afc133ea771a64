#!/usr/bin/env bash
# Builds the module, creates its SQLite database when absent, and serves src/ with
# fastcgi-mono-server4 behind nginx on loopback.
#   bash site.sh start   serve http://127.0.0.1:8080/ until Ctrl-C
#   bash site.sh test    serve a copy of the site with a new database on 127.0.0.1:8081,
#                        run the tests against it, and stop
set -euo pipefail
cd "$(dirname "$0")"
top=$(pwd)
run="$top/run"
pids=()

stop() {
  [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
  for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
}

serve() { # site folder, nginx port, fastcgi port
  local site=$1 port=$2 fcgi=$3
  mkdir -p "$site/App_Data" "$run/temp"
  [ -f "$site/App_Data/TimeSchedule.db" ] || sqlite3 "$site/App_Data/TimeSchedule.db" < "$site/TimeSchedule.sql"
  cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/temp/body;
  fastcgi_temp_path $run/temp/fastcgi;
  proxy_temp_path $run/temp/proxy;
  uwsgi_temp_path $run/temp/uwsgi;
  scgi_temp_path $run/temp/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF
  trap stop EXIT
  trap 'exit 130' INT TERM
  fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:"$fcgi" > "$run/fastcgi.log" 2>&1 &
  pids+=($!)
  nginx -c "$run/nginx.conf"
  for _ in $(seq 1 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$port/" && return 0
    sleep 1
  done
  echo "site.sh: the site did not answer on port $port; see $run/fastcgi.log" >&2
  return 1
}

mkdir -p "$run"
dotnet build src/Welririx.Resources.csproj -nologo
case "${1:-}" in
  start)
    serve "$top/src" 8080 9000
    echo "Serving http://127.0.0.1:8080/ - Ctrl-C stops it."
    wait
    ;;
  test)
    rm -rf "$run/test-site"
    mkdir -p "$run/test-site"
    cp -r src/bin src/*.ascx src/*.aspx src/web.config src/TimeSchedule.sql "$run/test-site/"
    serve "$run/test-site" 8081 9001
    SITE_URL=http://127.0.0.1:8081/ dotnet test tests -nologo
    ;;
  *)
    echo "usage: bash site.sh start|test" >&2
    exit 2
    ;;
esac
