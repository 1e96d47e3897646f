#!/bin/bash
# Stand-in for the product's database (data model BD): creates the visits database on the local
# PostgreSQL server. Run as root:  crear_bd.sh [--nueva] [database]
# Creates role "visitas" (password "visitas") and the database (default "visitas", owned by
# visitas) when missing, and loads schema.sql and data.sql into it; with --nueva the database is
# dropped and made again. The gate post of the sample data gets this machine's MAC address, so
# the gate screen finds it.
set -euo pipefail

dir="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
nueva=false
bd=visitas
for argumento in "$@"; do
    case "$argumento" in
        --nueva) nueva=true ;;
        *) bd="$argumento" ;;
    esac
done
if ! [[ "$bd" =~ ^[a-z_][a-z0-9_]*$ ]]; then
    echo "Nombre de base de datos no válido: $bd" >&2
    exit 1
fi

# Run from / so the postgres user can always enter the working directory.
cd /

psql_postgres() {
    runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"
}

if [ "$(psql_postgres -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'visitas'")" != "1" ]; then
    psql_postgres -c "CREATE ROLE visitas LOGIN PASSWORD 'visitas'"
fi

existe="$(psql_postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$bd'")"
if [ "$existe" = "1" ] && [ "$nueva" = true ]; then
    psql_postgres -c "DROP DATABASE $bd WITH (FORCE)"
    existe=""
fi
if [ "$existe" = "1" ]; then
    echo "La base de datos $bd ya existe (use --nueva para crearla de nuevo)."
    exit 0
fi

psql_postgres -c "CREATE DATABASE $bd OWNER visitas ENCODING 'UTF8' TEMPLATE template0"

# MAC of this machine as the gate screen compares it: upper case, no colons (first interface up).
mac=""
for interfaz in /sys/class/net/*; do
    [ "$(cat "$interfaz/type" 2>/dev/null)" = "1" ] || continue
    [ "$(cat "$interfaz/operstate" 2>/dev/null)" = "up" ] || continue
    mac="$(tr -d ':\n' < "$interfaz/address" | tr '[:lower:]' '[:upper:]')"
    break
done

{
    echo "SET ROLE visitas;"
    cat "$dir/schema.sql" "$dir/data.sql"
    if [ -n "$mac" ]; then
        echo "UPDATE VIS_PuestoEntrada SET MAC = '$mac' WHERE ID = 1;"
    fi
} | psql_postgres -d "$bd" -1

echo "Base de datos $bd creada."
