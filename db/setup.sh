#!/bin/bash
# Prepares the SOMSight database; run as root, as often as wanted (Debian 12, PostgreSQL 15):
# installs PostgreSQL when missing, starts it, creates the role somsight and the database somsight
# (or $SOMSIGHT_DB) when missing,
# then applies db/schema.sql and db/seed.sql as user somsight (both are re-runnable).
#   db/setup.sh           keep the data
#   db/setup.sh --reset   drop the database first and start from the seed
set -euo pipefail

DIR="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
VERSION=15
CLUSTER=main
ROLE=somsight
DB=${SOMSIGHT_DB:-somsight}
DONE=()

RESET=false
for _arg in "$@"; do
    case "$_arg" in
        --reset) RESET=true ;;
        *) echo "usage: $0 [--reset]" >&2; exit 2 ;;
    esac
done

# psql as the postgres superuser, from a directory it may read
su_psql() { (cd /tmp && PGOPTIONS='-c client_min_messages=warning' runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 -At "$@"); }

if [ ! -x /usr/lib/postgresql/$VERSION/bin/postgres ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq >/dev/null
    apt-get install -y -qq postgresql >/dev/null
    DONE+=("postgresql installed")
fi

if [ ! -d /etc/postgresql/$VERSION/$CLUSTER ]; then
    pg_createcluster $VERSION $CLUSTER >/dev/null
    DONE+=("cluster created")
fi

if ! pg_isready -q -h 127.0.0.1 -p 5432; then
    # a socket lock left by a server that no longer runs (a machine restored from a snapshot)
    # blocks the start when its pid now belongs to another process
    _lock=/var/run/postgresql/.s.PGSQL.5432.lock
    if [ -f $_lock ] && [ "$(cat /proc/$(head -1 $_lock)/comm 2>/dev/null)" != postgres ]; then
        rm -f $_lock
    fi
    pg_ctlcluster $VERSION $CLUSTER start
    for _i in $(seq 1 30); do
        pg_isready -q -h 127.0.0.1 -p 5432 && break
        sleep 1
    done
    pg_isready -q -h 127.0.0.1 -p 5432 || { echo "db/setup.sh: postgresql did not start" >&2; exit 1; }
    DONE+=("postgresql started")
fi

if [ -z "$(su_psql -c "select 1 from pg_roles where rolname = '$ROLE'")" ]; then
    su_psql -c "create role $ROLE login password '$ROLE'"
    DONE+=("role $ROLE created")
fi

if $RESET; then
    su_psql -c "drop database if exists $DB with (force)"
    DONE+=("database $DB dropped")
fi

if [ -z "$(su_psql -c "select 1 from pg_database where datname = '$DB'")" ]; then
    su_psql -c "create database $DB owner $ROLE encoding 'UTF8' template template0"
    DONE+=("database $DB created")
fi

for _file in schema.sql seed.sql; do
    PGPASSWORD=$ROLE PGOPTIONS='-c client_min_messages=warning' \
        psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p 5432 -U $ROLE -d $DB -f "$DIR/$_file" >/dev/null
done
DONE+=("schema and seed applied")

_line="$(printf '%s, ' "${DONE[@]}")"
echo "db/setup.sh: ${_line%, }"
