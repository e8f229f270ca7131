#!/usr/bin/env bash
# Starts the SQL Server stand-in (Program.cs) on 127.0.0.1:1433 over PostgreSQL: installs
# PostgreSQL where missing, starts it, creates the database Grade_Sys afresh with the schema
# (001_WindowsApplication1/Grade_Sys.sql) and the rows of the file given (default: sample.sql
# beside this script), then builds and starts the stand-in in the background and waits until
# it listens.   Usage: bash stubs/SqlServer/start.sh [rows.sql]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
rows=$(realpath "${1:-$here/sample.sql}")
schema="$here/../../001_WindowsApplication1/Grade_Sys.sql"

if ! command -v pg_lsclusters >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
pg_lsclusters -h | while read -r version cluster _; do
    pg_ctlcluster "$version" "$cluster" start >/dev/null 2>&1 || true
done
for _ in $(seq 30); do pg_isready -q && break; sleep 1; done

me=$(id -un)
if [ "$me" != postgres ]; then
    runuser -u postgres -- psql -qtc "SELECT 1 FROM pg_roles WHERE rolname = '$me'" | grep -q 1 ||
        runuser -u postgres -- createuser --superuser "$me"
fi
dropdb --if-exists --force Grade_Sys 2>/dev/null
createdb Grade_Sys
psql -q -v ON_ERROR_STOP=1 -d Grade_Sys -f "$schema" -f "$rows" >/dev/null

out="$here/bin/standin"
dotnet build -c Release -o "$out" "$here/SqlServer.csproj" >/dev/null
if [ -f "$out/pid" ]; then kill "$(cat "$out/pid")" 2>/dev/null || true; sleep 1; fi
setsid dotnet "$out/SqlServer.dll" >"$out/log" 2>&1 < /dev/null &
echo $! >"$out/pid"
for _ in $(seq 60); do
    if (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then echo "SQL Server stand-in ready on 127.0.0.1:1433"; exit 0; fi
    sleep 1
done
echo "SQL Server stand-in did not start: see $out/log" >&2
exit 1
