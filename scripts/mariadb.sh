#!/usr/bin/env bash
# Starts or stops the local MariaDB server that the program, the tests and CI use.
#   scripts/mariadb.sh [start]   start it if it is not running (first time: create the data directory)
#   scripts/mariadb.sh stop      stop it
# Server: 127.0.0.1, port $IXDEVEX_DB_PORT (3307); user ixdevex, password ixdevex (may create databases).
# Files: $IXDEVEX_DB_DIR (default ~/.ixdevex/mariadb): data/, mariadb.sock, mariadb.pid, mariadb.log.
set -euo pipefail

dir=${IXDEVEX_DB_DIR:-$HOME/.ixdevex/mariadb}
port=${IXDEVEX_DB_PORT:-3307}
data=$dir/data
sock=$dir/mariadb.sock
pidfile=$dir/mariadb.pid
log=$dir/mariadb.log
me=$(id -un)

daemon=$(command -v mariadbd || command -v mysqld || echo /usr/sbin/mariadbd)
install_db=$(command -v mariadb-install-db || command -v mysql_install_db)
client=$(command -v mariadb || command -v mysql)

running() {
  [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null
}

fail() {
  echo "mariadb.sh: $1" >&2
  [ -f "$log" ] && tail -n 20 "$log" >&2
  exit 1
}

start() {
  mkdir -p "$dir"
  if ! running; then
    rm -f "$pidfile"
    if [ ! -d "$data/mysql" ]; then
      rm -rf "$data"
      "$install_db" --no-defaults --datadir="$data" --user="$me" --auth-root-authentication-method=socket \
        --skip-test-db >"$dir/install.log" 2>&1 || { cat "$dir/install.log" >&2; fail "could not create $data"; }
    fi
    setsid "$daemon" --no-defaults --user="$me" --datadir="$data" --socket="$sock" --pid-file="$pidfile" \
      --port="$port" --bind-address=127.0.0.1 --skip-name-resolve --log-error="$log" </dev/null >/dev/null 2>&1 &
  fi
  for _ in $(seq 1 120); do
    if "$client" --no-defaults --socket="$sock" -u "$me" -e "SELECT 1" >/dev/null 2>&1; then
      "$client" --no-defaults --socket="$sock" -u "$me" <<'SQL'
CREATE USER IF NOT EXISTS 'ixdevex'@'localhost' IDENTIFIED BY 'ixdevex';
CREATE USER IF NOT EXISTS 'ixdevex'@'%' IDENTIFIED BY 'ixdevex';
GRANT ALL ON *.* TO 'ixdevex'@'localhost' WITH GRANT OPTION;
GRANT ALL ON *.* TO 'ixdevex'@'%' WITH GRANT OPTION;
SQL
      return 0
    fi
    sleep 0.5
  done
  fail "server did not start on 127.0.0.1:$port (log: $log)"
}

stop() {
  running || { rm -f "$pidfile"; return 0; }
  local pid
  pid=$(cat "$pidfile")
  kill "$pid"
  for _ in $(seq 1 120); do
    kill -0 "$pid" 2>/dev/null || return 0
    sleep 0.5
  done
  fail "server $pid did not stop"
}

case "${1:-start}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 [start|stop]" >&2; exit 2 ;;
esac
