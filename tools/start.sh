#!/bin/sh
# Starts the site (site/, see tools/build.sh) on 127.0.0.1:$PORT (default 8080): fastcgi-mono-server4 on
# $FCGI_PORT (default 9000) and nginx from tools/nginx.conf, both in the background, pids in /tmp.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
SITE=${SITE:-$ROOT/site}
RUN=${RUN:-/tmp/welririx-run-${PORT:-8080}}
mkdir -p "$RUN"
[ -d "$SITE/bin" ] || { echo "no site: run tools/build.sh first" >&2; exit 1; }
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT /printlog=false \
  > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
sed -e "s|@PORT@|$PORT|" -e "s|@FCGI_PORT@|$FCGI_PORT|" -e "s|@SITE@|$SITE|" "$ROOT/tools/nginx.conf" > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" -p "$RUN" > "$RUN/nginx.log" 2>&1 &
echo $! > "$RUN/nginx.pid"
i=0
until [ "$(curl -s -o /dev/null -w "%{http_code}" "http://127.0.0.1:$PORT/Welririx/Launch.aspx")" = 200 ]; do
  i=$((i+1))
  if [ $i -gt 120 ]; then echo "site did not answer on port $PORT" >&2; exit 1; fi
  sleep 1
done
echo "site up on http://127.0.0.1:$PORT/"
