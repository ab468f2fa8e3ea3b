#!/usr/bin/env bash
# Starts PostgreSQL (making the role, the database and the tables when missing), builds the page,
# and serves it with Mono's fastcgi server behind nginx on 127.0.0.1:8080. Run as root.
set -e
cd "$(dirname "$0")"
top=$PWD
mkdir -p run

service postgresql start
as_postgres() { su postgres -c "psql -tAc \"$1\""; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'bannermaster'")" = 1 ] ||
  as_postgres "CREATE ROLE bannermaster LOGIN PASSWORD 'bannermaster'"
[ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'bannermaster'")" = 1 ] ||
  as_postgres "CREATE DATABASE bannermaster OWNER bannermaster"
PGPASSWORD=bannermaster psql -q -h localhost -U bannermaster -d bannermaster -f db/schema.sql

dotnet build src/BannerMaster.csproj -nologo -v q

# A start after an earlier one replaces its servers.
for pid in run/*.pid; do [ -f "$pid" ] && { kill "$(cat "$pid")" 2>/dev/null || true; }; rm -f "$pid"; done
sleep 1
nohup fastcgi-mono-server4 /applications=/:"$top/src" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
cat > run/nginx.conf <<CONF
pid $top/run/nginx.pid;
error_log $top/run/nginx-error.log;
events {}
http {
  access_log $top/run/nginx-access.log;
  server {
    listen 127.0.0.1:8080;
    root $top/src;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$top/run/nginx.conf"
# The first request waits while Mono compiles the pages.
for try in $(seq 120); do curl -s -o /dev/null http://127.0.0.1:8080/AdminLogin.aspx && break; sleep 1; done
echo "Banner Master: http://127.0.0.1:8080/AdminBannerMaster.aspx"
