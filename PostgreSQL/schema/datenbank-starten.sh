#!/usr/bin/env bash
# Installiert PostgreSQL aus den Debian-Paketen, startet den Server auf DATENBANK_ADRESSE (Vorgabe
# 127.0.0.1) und DATENBANK_PORT (Vorgabe 5432) mit Passwortprüfung für TCP-Verbindungen und lädt
# BelreDorDB.sql. Läuft als root; mehrfach ausführbar, auch wenn der Server schon läuft.
set -euo pipefail
cd "$(dirname "$0")"
adresse="${DATENBANK_ADRESSE:-127.0.0.1}"
port="${DATENBANK_PORT:-5432}"

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
version=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
if [ ! -d "/etc/postgresql/$version/main" ]; then
    pg_createcluster --locale C.UTF-8 --port "$port" "$version" main >/dev/null
fi

konf="/etc/postgresql/$version/main"
vorher="$(cat "$konf/conf.d/belredor.conf" 2>/dev/null || true)"
cat > "$konf/conf.d/belredor.conf" <<KONF
listen_addresses = '$adresse'
port = $port
password_encryption = 'scram-sha-256'
KONF
cat > "$konf/pg_hba.conf" <<HBA
# Lokal über den Socket nur der Systembenutzer selbst, über TCP nur mit Passwort.
local   all   all                     peer
host    all   all   $adresse/32   scram-sha-256
HBA

if pg_lsclusters -h "$version" main | grep -q online; then
    if [ "$vorher" = "$(cat "$konf/conf.d/belredor.conf")" ]; then
        pg_ctlcluster "$version" main reload
    else
        pg_ctlcluster "$version" main restart
    fi
else
    pg_ctlcluster "$version" main start
fi

(cd / && runuser -u postgres -- env PGOPTIONS="-c client_min_messages=warning" psql -X -q -v ON_ERROR_STOP=1 -p "$port" -f -) < BelreDorDB.sql
