#!/usr/bin/env bash
# Builds the product and its stand-ins, lays out the install folder, runs the tests or starts it.
#   ./run.sh test     build, start the stand-ins, run the tests under Xvfb
#   ./run.sh stubs    build and start the stand-ins (SQL Server on 127.0.0.1:1433)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
DATA=$ROOT/data

build() {
  dotnet build Solrirex.sln -c Release -nologo -v q
}

start_stubs() {
  pkill -f 'SqlServer.dll' 2>/dev/null || true
  sleep 0.5
  rm -rf "$DATA"; mkdir -p "$DATA/sql"
  dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "$DATA/sql" > "$DATA/sql.log" 2>&1 &
  for _ in $(seq 50); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && return; sleep 0.2; done
  echo "SQL Server stand-in did not start" >&2; exit 1
}

case "${1:-test}" in
  test)
    build
    start_stubs
    trap 'pkill -f SqlServer.dll || true' EXIT
    if [ -d tests ]; then
      export MONO_IOMAP=all
      xvfb-run -a dotnet test tests -c Release --no-build -nologo
    fi
    ;;
  stubs)
    build
    start_stubs
    echo "stand-ins running; data in $DATA"
    ;;
  *) echo "usage: $0 [test|stubs]" >&2; exit 2 ;;
esac
