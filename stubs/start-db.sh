#!/usr/bin/env bash
# Starts the database behind the SQL Server stand-in: PostgreSQL on localhost with the role and
# database spm made afresh and loaded with src/SPM.Entities/SPM.sql. Installs Mono and PostgreSQL
# from Debian where they are missing.
set -euo pipefail
cd "$(dirname "$0")/.."

missing=""
for package in mono-devel postgresql; do
    dpkg -s $package >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

service postgresql start
until pg_isready -q -h localhost; do sleep 1; done

runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 <<'SQL'
DROP DATABASE IF EXISTS spm WITH (FORCE);
DROP ROLE IF EXISTS spm;
CREATE ROLE spm LOGIN PASSWORD 'spm';
CREATE DATABASE spm OWNER spm;
SQL
PGPASSWORD=spm psql -q -v ON_ERROR_STOP=1 -h localhost -U spm -d spm -f src/SPM.Entities/SPM.sql
