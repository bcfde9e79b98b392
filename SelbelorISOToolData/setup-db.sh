#!/usr/bin/env bash
# Creates the role isotool and the database isotooldb afresh from schema.sql, on the local
# PostgreSQL server. Run as root or as the postgres user.
set -euo pipefail
cd "$(dirname "$0")"
as_postgres() { if [ "$(id -un)" = postgres ]; then "$@"; else runuser -u postgres -- "$@"; fi; }

as_postgres psql -v ON_ERROR_STOP=1 -q <<'SQL'
SET client_min_messages TO warning;
DROP DATABASE IF EXISTS isotooldb;
DROP ROLE IF EXISTS isotool;
CREATE ROLE isotool LOGIN PASSWORD 'isotool';
CREATE DATABASE isotooldb OWNER isotool;
SQL
PGPASSWORD=isotool psql -v ON_ERROR_STOP=1 -q -h localhost -U isotool -d isotooldb < schema.sql
