#!/usr/bin/env bash
# Starts the portal on http://127.0.0.1:$PORT/ (8080 unless set): builds it, makes the SQLite
# database from the schema when it is absent, then runs fastcgi-mono-server4 behind nginx until
# Ctrl-C, and stops both.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI=${FASTCGI:-9000}

dotnet build -nologo -v q src/WebAppDortabexPrivados.csproj
[ -f src/App_Data/DbDortabex.db ] || sqlite3 src/App_Data/DbDortabex.db < src/App_Data/DbDortabex.sql

prefix=$(mktemp -d)
sed "s|@PORT@|$PORT|; s|@FASTCGI@|$FASTCGI|; s|@ROOT@|$PWD/src|" stubs/nginx.conf > "$prefix/nginx.conf"
(cd src && exec fastcgi-mono-server4 /socket=tcp:127.0.0.1:$FASTCGI /applications=/:"$PWD") &
trap 'kill $! 2>/dev/null; rm -rf "$prefix"' EXIT
echo "Portal: http://127.0.0.1:$PORT/"
nginx -c "$prefix/nginx.conf" -p "$prefix" -g 'daemon off;'
