#!/bin/bash
# ./run.sh: installs what is missing, recreates the database, builds and serves the site on http://localhost:8080.
# ./run.sh test: the same, then the tests.
set -e
cd "$(dirname "$0")"
web=$PWD/Web
run=/tmp/attendance
packages="mono-complete mono-fastcgi-server4 nginx-light postgresql odbc-postgresql libodbc2"
dpkg -s $packages > /dev/null 2>&1 || { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -yq $packages; }

mkdir -p $run
for pid in $run/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2> /dev/null || true; rm -f "$pid"; done
sleep 1
rm -rf /tmp/root-temp-aspnet-0

pg_ctlcluster 15 main start 2> /dev/null || true
su postgres -c "psql -q" <<'SQL'
drop database if exists attendance;
drop role if exists attendance;
create role attendance login password 'attendance';
create database attendance owner attendance;
SQL
PGPASSWORD=attendance psql -q -h localhost -U attendance -v ON_ERROR_STOP=1 -f $web/schema.sql attendance

dotnet build $web -v q -nologo -clp:ErrorsOnly

cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $web;
        index Masters_Landmarks.aspx;
        location /stubs/ { root $PWD; }
        location / {
            fastcgi_pass 127.0.0.1:9080;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
setsid fastcgi-mono-server4 /applications=/:$web /socket=tcp:127.0.0.1:9080 < /dev/null > $run/fastcgi.log 2>&1 &
echo $! > $run/fastcgi.pid
nginx -c $run/nginx.conf
for i in $(seq 60); do curl -sf -o /dev/null "http://localhost:8080/SignIn.axd?EmpAutoID=1" && break; sleep 2; done
echo "Serving http://localhost:8080/SignIn.axd?EmpAutoID=1&userGroup_Id=1&UserGroupName=Admin"

[ "$1" != test ] || dotnet test tests
