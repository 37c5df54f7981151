#!/usr/bin/env bash
# wellaNex on this machine: build, start and stop the stand-in database and the site, run the tests.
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
  python3 stubs/tds_sqlite.py $DB_PORT "$RUN/wellaNex.db" 005_wellaNexWeb/src/App_Data/wellaNex.sql > "$RUN/db.log" 2>&1 &
  echo $! > "$RUN/db.pid"
  wait_port $DB_PORT
}

stop() {
  for name in db; do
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
