#!/usr/bin/env bash
# Starts the order admin: fastcgi-mono-server4 runs the site folder as the application /, nginx on 127.0.0.1
# hands it every request, as UTF-8 (the pages name no charset). Builds the site when it has not been built,
# makes App_Data/shop.db from shop.sql when it is missing. Stops both when it ends.
# PORT (8080), FASTCGI_PORT (9000) and SITE (src/) can be set from the environment.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${SITE:-$here/src}" && pwd)
port=${PORT:-8080}
fastcgi_port=${FASTCGI_PORT:-9000}
[ -f "$site/bin/Shop.dll" ] || dotnet build "$site"
[ -f "$site/App_Data/shop.db" ] || sqlite3 "$site/App_Data/shop.db" < "$site/App_Data/shop.sql"
conf=$(mktemp -d)
chmod 755 "$conf"
cat > "$conf/nginx.conf" <<NGINX
daemon off;
pid $conf/nginx.pid;
error_log $conf/error.log;
events {}
http {
  access_log off;
  charset utf-8;
  client_body_temp_path $conf/body;
  fastcgi_temp_path $conf/fastcgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$fastcgi_port;
    }
  }
}
NGINX
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$fastcgi_port" &
fastcgi=$!
nginx -c "$conf/nginx.conf" &
web=$!
trap 'kill $fastcgi $web 2>/dev/null; rm -rf "$conf"' EXIT
echo "http://127.0.0.1:$port/priretra/login.aspx"
wait
