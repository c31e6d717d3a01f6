#!/usr/bin/env bash
# Starts correccionDigi under Mono with what it needs from stubs/: the SQL Server stand-in on
# the database file given (default produccion.db here, made from db/schema.sql when missing).
set -euo pipefail
raiz=$(cd "$(dirname "$0")" && pwd)
base=$(realpath -m "${1:-$raiz/produccion.db}")
dotnet build "$raiz/src" -c Release -v q -nologo -clp:ErrorsOnly
python3 "$raiz/stubs/sqlserver/tds_server.py" --port 1433 "$base" &
servidor=$!
trap 'kill $servidor' EXIT
cd "$raiz/src/bin/Release/net48"
mkdir -p C:/temp
MONO_IOMAP=all mono correccionDigi.exe
