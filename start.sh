#!/usr/bin/env bash
# Starts the program: builds it, creates the database from stubs/sql if missing, and opens the host window
# with the module loaded (under xvfb-run where there is no display).
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
bash stubs/sql/arrancar_postgresql.sh
bash stubs/sql/crear_bd.sh
dotnet build host/Host.csproj -v q -nologo
if [ -n "${DISPLAY:-}" ]; then mono host/bin/Debug/net48/Host.exe; else xvfb-run -a mono host/bin/Debug/net48/Host.exe; fi
