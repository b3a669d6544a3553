#!/bin/sh
# ./run.sh test  : installs what is missing (Debian), builds and runs the tests.
# ./run.sh start : installs what is missing, builds, makes the database when it does not exist and
#                  serves the screen on 127.0.0.1:$PORT (8080) with nginx and fastcgi-mono-server4
#                  until stopped (Ctrl-C, or a TERM signal to this script).
set -e
cd "$(dirname "$0")"
HERE=$(pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
missing=""
packages="mono-complete"
[ "$1" = start ] && packages="$packages mono-fastcgi-server4 nginx-light sqlite3 curl"
for p in $packages; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $missing
fi
case "$1" in
  test)
    dotnet test tests/Ixlelin.Tests ;;
  start)
    dotnet build src/Ixlelin.csproj -c Release -o web/bin
    if [ ! -f web/App_Data/ixlelin.db ]; then
      mkdir -p web/App_Data
      cat src/db/schema.sql src/db/seed.sql stubs/data.sql | sqlite3 web/App_Data/ixlelin.db
    fi
    RUN="$HERE/.run"
    mkdir -p "$RUN"
    cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN;
  fastcgi_temp_path $RUN;
  server {
    listen 127.0.0.1:$PORT;
    root $HERE/web;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
CONF
    fastcgi-mono-server4 /applications=/:"$HERE/web" /socket=tcp:127.0.0.1:$FASTCGI_PORT &
    FASTCGI=$!
    nginx -p "$RUN" -e "$RUN/error.log" -c "$RUN/nginx.conf" -g "daemon off;" &
    NGINX=$!
    trap 'kill $FASTCGI $NGINX 2>/dev/null; exit 0' INT TERM
    echo "Serving http://127.0.0.1:$PORT/UID02101A.aspx?ZZLiveBlock=LIVE-ADMIN (Ctrl-C stops)"
    wait ;;
  *) echo "usage: $0 test|start"; exit 2 ;;
esac
