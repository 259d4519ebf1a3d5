#!/usr/bin/env bash
# Builds the product and its stand-ins, lays out the install folder, runs the tests or starts it.
#   ./run.sh test     build, start the stand-ins, run the tests under Xvfb
#   ./run.sh stubs    build and start the stand-ins (SQL Server on 127.0.0.1:1433), keeping data/
#   ./run.sh start    build, lay out install/ and start Check_Solrirex there (stand-ins started if not running)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
DATA=$ROOT/data

build() {
  dotnet build Solrirex.sln -c Release -nologo -v q
}

# A bundle keeps the program's own process name under Mono; its libraries and config stay beside it.
bundle() {  # bundle <bin folder> <assembly name> <output file>
  (cd "$1" && mkbundle --simple --nodeps -o "$3" "$2.exe" --machine-config /etc/mono/4.5/machine.config \
    --config /etc/mono/config > /dev/null && cp ./*.dll "$2.exe.config" "$(dirname "$3")/")
}

# The install folder as on Windows: Check_Solrirex with its table scripts, Service/ for the other two.
install_layout() {
  rm -rf "$ROOT/install"; mkdir -p "$ROOT/install/Service"
  local app=001_CheckSolrirex/bin/Release/net48
  bundle $app Check_Solrirex "$ROOT/install/Check_Solrirex"
  cp $app/Create_*.txt "$ROOT/install/"
}

start_stubs() {
  pkill -f 'SqlServer.dll' 2>/dev/null || true
  sleep 0.5
  [ "${1:-}" = fresh ] && rm -rf "$DATA"
  mkdir -p "$DATA/sql"
  dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "$DATA/sql" > "$DATA/sql.log" 2>&1 &
  for _ in $(seq 50); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && return; sleep 0.2; done
  echo "SQL Server stand-in did not start" >&2; exit 1
}

case "${1:-test}" in
  test)
    build
    install_layout
    start_stubs fresh
    trap 'pkill -f SqlServer.dll || true' EXIT
    if [ -d tests ]; then
      export MONO_IOMAP=all
      xvfb-run -a dotnet test tests -c Release --no-build -nologo --blame-hang-timeout 5m
    fi
    ;;
  stubs)
    build
    start_stubs
    echo "stand-ins running; data in $DATA"
    ;;
  start)
    build
    install_layout
    (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null || start_stubs
    cd install
    MONO_IOMAP=all ./Check_Solrirex &
    ;;
  *) echo "usage: $0 [test|stubs|start]" >&2; exit 2 ;;
esac
