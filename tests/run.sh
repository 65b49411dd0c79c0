#!/usr/bin/env bash
# The test command: builds the solution and runs every test against a throwaway PostgreSQL server
# on 127.0.0.1 (initdb into a temporary folder, as the postgres user when run as root), and stops
# that server at the end, pass or fail. Usage: bash tests/run.sh [dotnet test arguments]
set -euo pipefail
cd "$(dirname "$0")/.."

initdb=$(command -v initdb || ls -d /usr/lib/postgresql/*/bin/initdb 2>/dev/null | sort -V | tail -n 1)
[ -x "$initdb" ] || { echo "initdb not found: install PostgreSQL (Debian: apt-get install postgresql)" >&2; exit 1; }
bin=$(dirname "$(readlink -f "$initdb")")
port=${CORE_TEST_PGPORT:-55432}
dir=$(mktemp -d)
as=()
if [ "$(id -u)" = 0 ]; then
    chown postgres "$dir"
    as=(runuser -u postgres --)
fi

"${as[@]}" "$bin/initdb" -D "$dir/data" -U postgres -A trust >/dev/null
trap '"${as[@]}" "$bin/pg_ctl" -D "$dir/data" -m fast -w stop >/dev/null || true; rm -rf "$dir"' EXIT
"${as[@]}" "$bin/pg_ctl" -D "$dir/data" -o "-h 127.0.0.1 -p $port -k $dir" -l "$dir/server.log" -w start >/dev/null

export CORE_PERSISTENCE_TEST_CONNECTION="Host=127.0.0.1;Port=$port;Username=postgres"
dotnet test Core.slnx "$@"
