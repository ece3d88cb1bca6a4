#!/usr/bin/env bash
# Serves the built site (src/, or the folder given second) on 127.0.0.1:PORT (8080 unless given first):
# nginx on PORT passes requests over FastCGI to fastcgi-mono-server4 on PORT+1. Stop it with Ctrl-C.
set -eu
PORT=${1:-8080}
SITE=$(cd "${2:-$(dirname "$0")/src}" && pwd)
RUN=$(mktemp -d)
mkdir -p "$SITE/Files"
[ -f "$SITE/App_Data/MyDatabase.sqlite" ] || sqlite3 "$SITE/App_Data/MyDatabase.sqlite" < "$SITE/App_Data/schema.sql"
cat > "$RUN/nginx.conf" <<CONF
daemon off; user root; pid $RUN/nginx.pid;
events {}
http {
  access_log off; client_max_body_size 20m;
  client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fastcgi;
  server {
    listen 127.0.0.1:$PORT; root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((PORT + 1));
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -p "$RUN" -c "$RUN/nginx.conf" -e "$RUN/error.log" &
wait -n
