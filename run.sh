#!/usr/bin/env bash
# Builds the product and its stand-ins, lays out the install folder, runs the tests or starts it.
#   ./run.sh test     build, start the stand-ins, run the tests under Xvfb
#   ./run.sh stubs    build and start the stand-ins (SQL Server on 127.0.0.1:1433, web service on :18081), keeping data/
#   ./run.sh upload   run the uploader once in install/Service against the stand-ins
#   ./run.sh service  start the background service in install/ (it runs the uploader every Hoursforupdate minutes)
#   ./run.sh start    build, lay out install/ and start Check_Solrirex there (stand-ins started if not running)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
DATA=$ROOT/data

build() {
  dotnet build Solrirex.sln -c Release -nologo -v q
}

# A bundle is a native program that keeps its own process name under Mono and starts from a
# backslash path. Check_Solrirex keeps its libraries and config beside it (--nodeps), since its
# resources need the config's binding redirect, which bundled libraries don't get.
bundle() {  # bundle <bin folder> <assembly name> <output file> [--nodeps]
  (cd "$1" && mkbundle --simple ${4:-} -o "$3" "$2.exe" --machine-config /etc/mono/4.5/machine.config \
    --config /etc/mono/config > /dev/null)
  if [ -n "${4:-}" ]; then cp "$1"/*.dll "$1/$2.exe.config" "$(dirname "$3")/"; fi
}

# The install folder as on Windows: Check_Solrirex with its table scripts, Service/ for the other two.
install_layout() {
  rm -rf "$ROOT/install"; mkdir -p "$ROOT/install/Service"
  local app=Check_Solrirex/bin/Release/net48
  bundle $app Check_Solrirex "$ROOT/install/Check_Solrirex" --nodeps
  # Machine setup for Mono, not code: its finalizer of a closed dialog can throw in GDI+ and would
  # end the app; with this policy an exception on the finalizer thread does not.
  sed -i 's|<runtime>|<runtime>\n    <legacyUnhandledExceptionPolicy enabled="1" />|' "$ROOT/install/Check_Solrirex.exe.config"
  cp $app/Create_*.txt "$ROOT/install/"
  bundle TorveVo/bin/Release/net48 TorveVo "$ROOT/install/Service/TorveVo.exe"
  bundle ServiceSolrirex/bin/Release/net48 ServiceSolrirex "$ROOT/install/Service/ServiceSolrirex.exe"
  # Mono's bundles look for their <name>.exe.config (the SQL Server logins) in the working folder, which is
  # install/ wherever the app, the service or run.sh starts them; on Windows they stand beside the programs.
  cp TorveVo/bin/Release/net48/TorveVo.exe.config ServiceSolrirex/bin/Release/net48/ServiceSolrirex.exe.config "$ROOT/install/"
  # Machine setup, not code: Windows always has the HKCU Run key that the service registers under;
  # Mono's registry has it once its folder exists.
  mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
}

# Requests for the vendor's host, www.sync-service.example, go to the web stand-in through this proxy
# setting (set only for the programs: the build must reach NuGet directly).
PROXY=http://127.0.0.1:18081

# Ends the stand-ins that start_stubs started, by the pids it kept.
stop_stubs() {
  if [ -f "$DATA/stubs.pid" ]; then kill $(cat "$DATA/stubs.pid") 2>/dev/null || true; rm -f "$DATA/stubs.pid"; fi
}

start_stubs() {
  stop_stubs
  sleep 0.5
  [ "${1:-}" = fresh ] && rm -rf "$DATA"
  mkdir -p "$DATA/sql" "$DATA/web"
  dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "$DATA/sql" > "$DATA/sql.log" 2>&1 &
  echo $! > "$DATA/stubs.pid"
  dotnet stubs/WebService/bin/Release/net10.0/WebService.dll 18081 "$DATA/web" > "$DATA/web.log" 2>&1 &
  echo $! >> "$DATA/stubs.pid"
  for port in 1433 18081; do
    for _ in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && continue 2; sleep 0.2; done
    echo "stand-in on port $port did not start" >&2; exit 1
  done
}

case "${1:-test}" in
  test)
    build
    install_layout
    start_stubs fresh
    trap stop_stubs EXIT
    export MONO_IOMAP=all http_proxy=$PROXY
    status=0
    xvfb-run -a dotnet test tests -c Release --no-build -nologo --blame-hang-timeout 5m | tee "$DATA/test.log" || status=$?
    sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/tests: \2 passed, \1 failed/p' "$DATA/test.log"
    exit $status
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
    MONO_IOMAP=all http_proxy=$PROXY ./Check_Solrirex &
    ;;
  upload)
    cd install
    MONO_IOMAP=all http_proxy=$PROXY Service/TorveVo.exe
    ;;
  service)
    cd install
    MONO_IOMAP=all http_proxy=$PROXY ./Service/ServiceSolrirex.exe &
    ;;
  *) echo "usage: $0 [test|stubs|start|upload|service]" >&2; exit 2 ;;
esac
