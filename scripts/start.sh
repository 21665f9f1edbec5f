#!/usr/bin/env bash
# Builds the site if needed and serves it: fastcgi-mono-server4 on the site folder behind nginx on
# 127.0.0.1:$UNIVERSUM_PORT (default 8080). Ctrl-C stops both.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/install-deps.sh
dotnet build Universum/Universum.csproj -nologo -v q
PORT=${UNIVERSUM_PORT:-8080}
FASTCGI_PORT=${UNIVERSUM_FASTCGI_PORT:-$((PORT + 1))}
SITE=$(pwd)/Universum
RUN=$(mktemp -d)
mkdir -p "$SITE/App_Data"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
cd "$SITE"
MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp --address=127.0.0.1 --port="$FASTCGI_PORT" --printlog > "$RUN/fastcgi.log" 2>&1 &
FASTCGI_PID=$!
nginx -c "$RUN/nginx.conf" -g 'daemon off;' &
NGINX_PID=$!
trap 'kill $FASTCGI_PID $NGINX_PID 2>/dev/null; wait' EXIT INT TERM
echo "Universum runs at http://127.0.0.1:$PORT/ (logs in $RUN)"
wait
