#!/bin/sh
# STAND-IN database servers (README.md): starts two MariaDB servers on this machine, the central
# server on port 3306 and the cloud tenant server on port 11000, each with its own datadir and socket
# under ${STUB_DB_DIR:-/tmp/update2-mariadb} (old_mode NO_NULL_COLLATION_IDS, which MySql.Data needs to
# read SHOW COLLATION), and loads their stand-in data anew (easy_init.sql, then
# central.sql or tenant.sql). Needs Debian's mariadb-server; run as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
base=${STUB_DB_DIR:-/tmp/update2-mariadb}
for server in central:3306 tenant:11000; do
    name=${server%:*}; port=${server#*:}; dir=$base/$name; sock=$dir/mysqld.sock
    if ! mariadb-admin --socket="$sock" ping >/dev/null 2>&1; then
        [ -d "$dir/data/mysql" ] || mariadb-install-db --user=root --datadir="$dir/data" --skip-test-db >/dev/null
        mariadbd --user=root --datadir="$dir/data" --port="$port" --socket="$sock" --bind-address=127.0.0.1 \
            --skip-name-resolve --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS --pid-file="$dir/mysqld.pid" --log-error="$dir/error.log" >/dev/null 2>&1 &
        for i in $(seq 60); do mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
    fi
    cat "$here/easy_init.sql" "$here/$name.sql" | mariadb --socket="$sock" --default-character-set=utf8mb4
    echo "stand-in $name server ready on port $port"
done
