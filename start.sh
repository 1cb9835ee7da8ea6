#!/usr/bin/env bash
# Builds the service, starts the SQL Server stand-in on 127.0.0.1:14330 (its databases kept in
# bin/data) and runs the interface service host in the foreground: MLLP on 127.0.0.1:2575, or the
# port given as the first argument; settings in PlexusChartServiceHost/App.config. Ctrl-C stops both.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo PlexusChartServiceHost/PlexusChartServiceHost.csproj
dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj
mkdir -p bin/data/eventlog
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe --port 14330 --data bin/data \
  --db FendaVik=RaltaZo/EMR.sql --db PlexusInterface=IxroDor/PlexusInterface.sql --db ObteVia=ObteVia/ObteVia.sql &
sql=$!
trap 'kill $sql' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/14330) 2>/dev/null; do kill -0 $sql; sleep 0.2; done
# ParserBase.Log entries become files under bin/data/eventlog.
export MONO_EVENTLOG_TYPE=local:$PWD/bin/data/eventlog
mono PlexusChartServiceHost/bin/Debug/net48/PlexusChartServiceHost.exe "$@"
