#!/usr/bin/env bash
# Starts the shop on 127.0.0.1:PORT: nginx in front of fastcgi-mono-server4 (Mono, MONO_IOMAP=all).
# Usage: ./start.sh [port, default 8080] [web root, default site/]. Build first: dotnet build shop.csproj
set -e
port=${1:-8080}
root=$(cd "${2:-$(dirname "$0")/site}" && pwd)
run=$(mktemp -d)

# The database: built from the schema and its data when there is none.
[ -f "$root/App_Data/shop.db" ] || sqlite3 "$root/App_Data/shop.db" < "$root/App_Data/shop.sql" > /dev/null
# The folders the code writes into but does not create: page caches, the upload log, the view counters' visitor files.
for d in huan_cun wqtg/huan_cun hqgx/huan_cun lyb/huan_cun mjdp/huan_cun admin/shang_pin/fa_bu_shang_pin/up/gif_ming \
         admin/bang_zu/{guan_yu_wo_men,huo_qu_geng_xin,gou_wu_da_ren,shi_yong_bang_zu}/kong_zhi; do mkdir -p "$root/$d"; done

cat > "$run/nginx.conf" <<CONF
user root;
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 256; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    charset utf-8;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$port;
        root $root;
        index Default.aspx index.html;
        location ~* ^/(bin|App_Data)/ { return 404; }
        location ~* \.(aspx|asax)$ {
            fastcgi_pass unix:$run/mono.sock;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_param REQUEST_URI \$uri\$is_args\$args;
        }
    }
}
CONF

MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$root" --socket=unix:"$run/mono.sock" &
mono=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $mono $web 2>/dev/null; rm -rf "$run"' EXIT INT TERM
echo "shop: http://127.0.0.1:$port/"
wait -n
