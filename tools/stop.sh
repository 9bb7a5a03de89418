#!/bin/sh
# Stops what tools/start.sh started, by pid.
PORT=${PORT:-8080}
RUN=${RUN:-/tmp/welririx-run-$PORT}
for p in nginx fastcgi; do
  if [ -f "$RUN/$p.pid" ]; then
    kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
    rm -f "$RUN/$p.pid"
  fi
done
