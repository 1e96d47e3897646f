#!/usr/bin/env bash
# Builds everything and runs the tests under Mono and Xvfb on a fresh test database built from stubs/sql.
# Prints "N passed, N failed" last; exits non-zero on any failure.
set -uo pipefail
cd "$(dirname "$0")/.."
export VISITAS_BD="${VISITAS_BD_PRUEBAS:-Host=localhost;Port=5432;Username=visitas;Password=visitas;Database=visitas_pruebas}"
export MONO_IOMAP=all
bash stubs/sql/arrancar_postgresql.sh && bash stubs/sql/crear_bd.sh --nueva visitas_pruebas >/dev/null || exit 1
dotnet build Modulo_GestionVisitas.slnx -c Debug -v q -nologo || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
out=$(mktemp)
xvfb-run -a mono "$runner" tests/Modulo_GestionVisitas.Tests/bin/Debug/net48/Modulo_GestionVisitas.Tests.dll -parallel none -noshadow 2>&1 | tee "$out"
line=$(grep -E 'Total: [0-9]+' "$out" | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
[ -n "$line" ] || { echo "0 passed, 1 failed"; exit 1; }
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
