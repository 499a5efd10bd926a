#!/usr/bin/env bash
# Installs (if missing) and starts MariaDB, loads the SusanDBManager schema and
# creates the user SusanDBManager.cs connects with, reachable over TCP on 127.0.0.1.
# Idempotent: safe to run again on a machine where MariaDB already runs. Needs root.
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SRC="$ROOT/Assets/Susan/SusanDBManager.cs"
SQL="$ROOT/Assets/Susan/SusanDBManager.sql"

# The user and password SusanDBManager.cs connects with: its settings, else its defaults.
DB_USER="${SUSAN_DB_USER:-$(sed -n 's/.*string id *=.*"\([^"]*\)";.*/\1/p' "$SRC" | head -n1)}"
DB_PWD="${SUSAN_DB_PASSWORD:-$(sed -n 's/.*string pwd *=.*"\([^"]*\)";.*/\1/p' "$SRC" | head -n1)}"
[ -n "$DB_USER" ] && [ -n "$DB_PWD" ] || { echo "mariadb.sh: cannot read id/pwd from $SRC" >&2; exit 1; }

if ! command -v mariadbd >/dev/null 2>&1 || ! command -v mariadb >/dev/null 2>&1; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -q
    apt-get install -y -q mariadb-server mariadb-client
fi

# Talk to the server as admin: via the unix socket as OS root, or, where root
# already has the code's password instead, over TCP with that password.
admin() {
    if mariadb -uroot -e 'SELECT 1' >/dev/null 2>&1; then
        mariadb -uroot "$@"
    else
        mariadb -uroot -p"$DB_PWD" -h127.0.0.1 "$@"
    fi
}

if ! mariadb-admin ping >/dev/null 2>&1; then
    if [ ! -d /var/lib/mysql/mysql ]; then
        mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
    fi
    mkdir -p /run/mysqld
    chown mysql:mysql /run/mysqld
    # No systemd here: run the server in the background, detached from this shell.
    nohup setsid mysqld_safe </dev/null >/dev/null 2>&1 &
    for _ in $(seq 1 60); do
        mariadb-admin ping >/dev/null 2>&1 && break
        sleep 1
    done
    mariadb-admin ping >/dev/null 2>&1 || { echo "mariadb.sh: server did not start" >&2; exit 1; }
fi

admin < "$SQL"

# A TCP connection from 127.0.0.1 may be matched as 'localhost' (name resolved)
# or as '127.0.0.1' (skip-name-resolve): give the password to both.
if [ "$DB_USER" = root ]; then
    # Keep root's socket login for this script and for `mariadb` as OS root.
    LOCAL_AUTH="IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('$DB_PWD')"
else
    LOCAL_AUTH="IDENTIFIED BY '$DB_PWD'"
fi
admin <<SQL
CREATE USER IF NOT EXISTS '$DB_USER'@'localhost';
ALTER USER '$DB_USER'@'localhost' $LOCAL_AUTH;
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1';
ALTER USER '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PWD';
GRANT ALL PRIVILEGES ON db_susanrun.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON db_susanrun.* TO '$DB_USER'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL

mariadb -u"$DB_USER" -p"$DB_PWD" -h127.0.0.1 -P3306 db_susanrun -e 'SELECT COUNT(*) FROM tb_score' >/dev/null
echo "mariadb.sh: MariaDB up on 127.0.0.1:3306, db_susanrun ready for user $DB_USER"
