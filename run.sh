#!/usr/bin/env bash
# wellaNex on this machine: build, start and stop the stand-in database and the site (fastcgi-mono-server4
# behind nginx, all on 127.0.0.1; open http://127.0.0.1:8080/FrmwellaNex_tsbPayee/Default.aspx), run the tests.
#   bash run.sh start | stop | test
set -euo pipefail
cd "$(dirname "$0")"
RUN=$PWD/.run
DB_PORT=14333

build() {
  dotnet build wellaNex.slnx -nologo -v q
}

wait_port() {
  for _ in $(seq 1 100); do
    (echo > /dev/tcp/127.0.0.1/$1) 2> /dev/null && return 0
    sleep 0.2
  done
  echo "port $1 did not open" >&2
  return 1
}

start() {
  mkdir -p "$RUN"
  python3 stubs/tds_sqlite.py $DB_PORT "$RUN/wellaNex.db" src/wellaNex.Web/App_Data/wellaNex.sql > "$RUN/db.log" 2>&1 &
  echo $! > "$RUN/db.pid"
  wait_port $DB_PORT
  MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$PWD/src/wellaNex.Web" /socket=tcp:127.0.0.1:9000 > "$RUN/fcgi.log" 2>&1 &
  echo $! > "$RUN/fcgi.pid"
  mkdir -p "$RUN/tmp"
  nginx -p "$RUN" -c "$PWD/host/nginx.conf" > "$RUN/nginx.log" 2>&1 &
  echo $! > "$RUN/nginx.pid"
  wait_port 9000
  wait_port 8080
}

stop() {
  for name in nginx fcgi db; do
    [ -f "$RUN/$name.pid" ] && kill "$(cat "$RUN/$name.pid")" 2> /dev/null || true
    rm -f "$RUN/$name.pid"
  done
}

case "${1:-}" in
  start) build; start ;;
  stop) stop ;;
  test)
    build
    stop
    start
    trap stop EXIT
    mono "$(dotnet nuget locals global-packages -l | sed 's/^[^ ]* //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
      tests/bin/Debug/net48/wellaNex.Tests.dll
    ;;
  *) echo "usage: bash run.sh start|stop|test" >&2; exit 2 ;;
esac
