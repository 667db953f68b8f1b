#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:$PORT/ (8080 when PORT is unset) with
# fastcgi-mono-server4 (on PORT + 1) behind nginx. Ctrl-C or SIGTERM stops both servers.
set -e
web=$(cd "$(dirname "$0")/src/InterfaceManager" && pwd)
port=${PORT:-8080}
dotnet build "$web" -nologo -v q
tmp=$(mktemp -d)
cat > "$tmp/nginx.conf" <<CONF
pid nginx.pid;
events {}
http {
    access_log off;
    charset utf-8;
    server {
        listen 127.0.0.1:$port;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$((port + 1)) &
mono=$!
nginx -e stderr -p "$tmp/" -c "$tmp/nginx.conf" -g 'daemon off;' &
nginx=$!
trap 'kill $mono $nginx 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap exit INT TERM
echo "Serving http://127.0.0.1:$port/"
wait
