#!/usr/bin/env bash
# ODBC for CFR (CFR): CFRDataBase opens Current.mdb through System.Data.Odbc with the driver
# "Microsoft Access Driver (*.mdb)". Here that name is registered in unixODBC for a small stand-in
# library (CFR/odbc/accessdriver.c) that hands everything to the SQLite ODBC driver, turning the
# connection string's Dbq= into the Database= SQLite reads. Also builds CFR's user32 stand-in
# (CFR/native/user32.c, mapped by CFR/CFR.dll.config). Needs (.ci/packages): unixodbc,
# unixodbc-dev, libsqliteodbc, gcc, sqlite3, libx11-dev, libxss-dev. Run as root; safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."

sqlite_driver=$(dpkg -L libsqliteodbc | grep '/libsqlite3odbc\.so$' | head -n 1)
[ -n "$sqlite_driver" ] || { echo "setup-odbc: libsqlite3odbc.so not found" >&2; exit 1; }
libdir=/usr/local/lib/datanet-cfr
mkdir -p "$libdir"

# The stand-in driver, linked to the SQLite driver so that every other ODBC call resolves there.
gcc -shared -fPIC -O2 -Wall -o "$libdir/libaccessdriver.so.new" CFR/odbc/accessdriver.c \
    -DSQLITE_ODBC_DRIVER="\"$sqlite_driver\"" \
    -Wl,--no-as-needed "$sqlite_driver" -Wl,-rpath,"$(dirname "$sqlite_driver")" -ldl
mv -f "$libdir/libaccessdriver.so.new" "$libdir/libaccessdriver.so"

# CFR's user32 calls (GetLastInputInfo for the inactivity log-off, SendMessage).
gcc -shared -fPIC -O2 -Wall -o "$libdir/libuser32.so.new" CFR/native/user32.c -lXss -lX11
mv -f "$libdir/libuser32.so.new" "$libdir/libuser32.so"

# The driver entry under the name the code uses (odbcinst replaces the keys of an existing entry).
entry=$(mktemp)
cat > "$entry" <<EOF
[Microsoft Access Driver (*.mdb)]
Description=Stand-in for the Access driver: SQLite ODBC driver reading Dbq=
Driver=$libdir/libaccessdriver.so
EOF
odbcinst -i -d -f "$entry" >/dev/null
rm -f "$entry"

# The template database where CFR looks first (AllUsersPath\melvetia\DatPass\, under Mono
# ~/.local/share/melvetia/DatPass/), unless one is there already.
dbdir="${XDG_DATA_HOME:-${HOME:-/root}/.local/share}/melvetia/DatPass"
if [ ! -e "$dbdir/Current.mdb" ]; then
    mkdir -p "$dbdir"
    sqlite3 "$dbdir/Current.mdb" < CFR/odbc/Current.sql
fi

# Mono's System.Data.Odbc loads odbc32.dll as libodbc.so.2 (dllmap in /etc/mono/config).
ldconfig -p | grep 'libodbc\.so\.2 ' >/dev/null || { echo "setup-odbc: libodbc.so.2 missing" >&2; exit 1; }
echo "setup-odbc: driver 'Microsoft Access Driver (*.mdb)' -> $libdir/libaccessdriver.so; database $dbdir/Current.mdb"
