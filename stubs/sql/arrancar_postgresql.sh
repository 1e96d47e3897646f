#!/usr/bin/env bash
# Starts the local PostgreSQL cluster (Debian's pg_ctlcluster) if it is not running.
set -u
ver=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$ver main" || pg_createcluster "$ver" main >/dev/null
if ! pg_lsclusters -h | grep -q "^$ver main .* online"; then
  # A socket lock left by a machine image may name a process id now held by another program.
  for lock in /var/run/postgresql/.s.PGSQL.*.lock; do
    [ -e "$lock" ] && [ "$(ps -o comm= -p "$(head -n 1 "$lock")")" != postgres ] && rm -f "$lock"
  done
  pg_ctlcluster "$ver" main start
fi
pg_lsclusters -h | grep -q "^$ver main .* online"
