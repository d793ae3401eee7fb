#!/bin/bash
# Serves SITE (default src, built) on http://127.0.0.1:${PORT:-8080}/ with fastcgi-mono-server4 behind nginx; Ctrl-C stops both.
# The database is made from App_Data/schema.sql when missing.
cd "$(dirname "$0")"
site=$(realpath "${SITE:-src}") port=${PORT:-8080} run=$PWD/run/$port
mkdir -p "$run/tmp" "$site/img"
[ -f "$site/App_Data/watchshop.db" ] || sqlite3 "$site/App_Data/watchshop.db" < "$site/App_Data/schema.sql"
sed "s#PORT#$port#; s#FCGI#$((port + 1000))#; s#SITE#$site#" nginx.conf > "$run/nginx.conf"
trap 'kill $(jobs -p)' EXIT
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1000)) &
nginx -e stderr -p "$run" -c "$run/nginx.conf" &
wait
