#!/usr/bin/env bash
# Builds, tests and runs the site.  ./run.sh test | start | stop
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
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
  local log=/tmp/somsight-test.log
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

case "${1:-}" in
  test)
    install_packages
    build
    run_tests
    ;;
  *)
    echo "usage: $0 test" >&2
    exit 2
    ;;
esac
