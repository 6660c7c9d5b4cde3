#!/usr/bin/env bash
# Builds and runs the site: ./site.sh start | stop | test
# start: PostgreSQL with the database "cap" and its schema, then the site on http://localhost:$PORT
# test:  start, then the tests under tests/ against the running site
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8090}
FCGI_PORT=${FCGI_PORT:-9090}
RUN=${RUN:-/tmp/cap-site}

start() {
    dotnet build src/CAP.csproj -nologo -v q
    mkdir -p "$RUN" src/TempPhotos src/TeachingPlans src/EP src/TempCont src/scannedfiles src/staffscannedfiles
    # the database
    ls /etc/postgresql/*/main >/dev/null 2>&1 || pg_createcluster 15 main
    pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
    su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='cap'\"" | grep -q 1 ||
        su postgres -c "psql -qc \"create role cap login password 'cap'\""
    su postgres -c "psql -tAc \"select 1 from pg_database where datname='cap'\"" | grep -q 1 ||
        su postgres -c "createdb -O cap cap"
    PGPASSWORD=cap PGOPTIONS="-c client_min_messages=warning" psql -q -h localhost -U cap -d cap -v ON_ERROR_STOP=1 -f src/App_Data/schema.sql
    # the site: fastcgi-mono-server4 behind nginx
    stop_site
    (cd src && exec fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/mono.log" 2>&1) &
    echo $! > "$RUN/mono.pid"
    cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    include /etc/nginx/mime.types;
    client_body_temp_path $RUN;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/src;
        location /javascript/ { alias /usr/share/javascript/; }
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    nginx -c "$RUN/nginx.conf"
    for i in $(seq 1 120); do
        curl -sf -o /dev/null "http://localhost:$PORT/UnderConstruction.aspx" && { echo "site at http://localhost:$PORT/"; return 0; }
        sleep 1
    done
    echo "the site did not start: see $RUN/mono.log" >&2
    return 1
}

stop_site() {
    if [ -f "$RUN/nginx.pid" ]; then kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true; fi
    if [ -f "$RUN/mono.pid" ]; then kill "$(cat "$RUN/mono.pid")" 2>/dev/null || true; fi
    rm -f "$RUN/nginx.pid" "$RUN/mono.pid"
    sleep 1
}

case "$1" in
    start) start ;;
    stop) stop_site; pg_ctlcluster 15 main stop 2>/dev/null || true ;;
    test) start; CAP_SITE="http://localhost:$PORT" dotnet test tests/CAP.Tests.csproj -nologo ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
