#!/usr/bin/env bash
# Builds, tests and runs the site: ./run.sh start | stop | test
#   start  installs what is missing, sets up PostgreSQL, starts the Mongo stand-in, builds, and serves
#          the site at http://www.localhost:8080/ (fastcgi-mono-server4 behind nginx)
#   stop   stops what start started (the PIDs it recorded)
#   test   start on a fresh database, run the tests, stop
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=${SOMSIGHT_PORT:-8080}
FASTCGI_PORT=${SOMSIGHT_FASTCGI_PORT:-9000}
export SAM360_PORT=${SAM360_PORT:-3100}
export SOMSIGHT_URL=${SOMSIGHT_URL:-http://127.0.0.1:$PORT}
RUN=${SOMSIGHT_RUN:-/tmp/somsight-run}
WEB=$ROOT/src/SOMSight
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

install_packages() {
  local need=""
  for p in mono-complete libmono-microsoft-web-infrastructure1.0-cil "$@"; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
  done
  if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
  fi
}

build() {
  dotnet build SOMSight.slnx -nologo -v q 2>&1 | grep -E 'error|Warn|Build succeeded' | grep -v 'warning' || true
  dotnet build SOMSight.slnx -nologo -v q >/dev/null
}

run_tests() {
  local log="$RUN/test.log"
  set +e
  dotnet test tests/SOMSight.Tests/SOMSight.Tests.csproj --no-build -nologo 2>&1 | tee "$log"
  local rc=${PIPESTATUS[0]}
  set -e
  local passed failed
  passed=$(grep -oE 'Passed: +[0-9]+' "$log" | tail -1 | grep -oE '[0-9]+' || echo 0)
  failed=$(grep -oE 'Failed: +[0-9]+' "$log" | tail -1 | grep -oE '[0-9]+' || echo 0)
  echo "${passed:-0} passed, ${failed:-0} failed"
  if [ "$rc" -ne 0 ] || [ "${passed:-0}" -eq 0 ]; then return 1; fi
}

start_site() {
  install_packages mono-fastcgi-server4 nginx-light postgresql wkhtmltopdf poppler-utils
  mkdir -p "$RUN" "$WEB/App_Data/mail"
  bash db/setup.sh "$@"
  [ -d stubs/mongo/node_modules ] || (cd stubs/mongo && npm ci --silent --no-audit --no-fund)
  if [ "${1:-}" = "--reset" ]; then rm -rf "$WEB/App_Data/mongo.json" "$WEB/App_Data/sam360.json" "$WEB/App_Data/Translations"; fi
  MONGO_DATA="$WEB/App_Data/mongo.json" MONGO_SEED="$ROOT/db/mongo-seed.json" \
    nohup node stubs/mongo/server.js >"$RUN/mongo.log" 2>&1 &
  echo $! >"$RUN/mongo.pid"
  SAM360_DATA="$WEB/App_Data/sam360.json" nohup node stubs/sam360/server.js >"$RUN/sam360.log" 2>&1 &
  echo $! >"$RUN/sam360.pid"
  # the measuring agents and manuals MyPlatform hands out: blank placeholders (an empty zip, an empty file)
  mkdir -p "$WEB/App_Data/Agents" "$WEB/App_Data/Manuals"
  for f in Agents/SAMLiveAgent.zip Agents/SAM360Agent.zip; do
    [ -s "$WEB/App_Data/$f" ] || printf 'PK\005\006%018d' 0 | tr 0 '\000' >"$WEB/App_Data/$f"
  done
  for f in Manuals/Manual_1.pdf Manuals/Manual_2.pdf; do [ -f "$WEB/App_Data/$f" ] || : >"$WEB/App_Data/$f"; done
  build
  (cd "$WEB" && nohup fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FASTCGI_PORT >"$RUN/fastcgi.log" 2>&1 & echo $! >"$RUN/fastcgi.pid")
  sed "s#@WEB@#$WEB#g; s#@RUN@#$RUN#g; s#@PORT@#$PORT#g; s#@FASTCGI_PORT@#$FASTCGI_PORT#g" deploy/nginx.conf >"$RUN/nginx.conf"
  nginx -c "$RUN/nginx.conf" </dev/null >>"$RUN/nginx-start.log" 2>&1
  for _ in $(seq 1 120); do
    code=$(curl -s -o /dev/null -w '%{http_code}' --resolve www.localhost:$PORT:127.0.0.1 http://www.localhost:$PORT/ || true)
    if [ "$code" = 200 ]; then echo "site up at http://www.localhost:$PORT/"; return 0; fi
    sleep 1
  done
  echo "site did not answer; see $RUN/fastcgi.log" >&2
  return 1
}

stop_site() {
  for p in nginx fastcgi mongo sam360; do
    if [ -f "$RUN/$p.pid" ]; then
      pid=$(cat "$RUN/$p.pid")
      pkill -P "$pid" 2>/dev/null || true
      kill "$pid" 2>/dev/null || true
      for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
      kill -9 "$pid" 2>/dev/null || true
      rm -f "$RUN/$p.pid"
    fi
  done
}

case "${1:-}" in
  start)
    stop_site
    start_site ${2:+"$2"}
    ;;
  stop)
    stop_site
    ;;
  test)
    install_packages
    stop_site
    trap stop_site EXIT
    start_site --reset
    run_tests
    ;;
  *)
    echo "usage: $0 start [--reset] | stop | test" >&2
    exit 2
    ;;
esac
