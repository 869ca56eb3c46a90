#!/usr/bin/env bash
# Starts Program on http://localhost:8080/ : MariaDB up, db/schema.sql loaded (a fresh database),
# build, fastcgi-mono-server4 serving src/ behind nginx. Run as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
run=/tmp/program-run
mkdir -p "$run" "$here/src/upload"

printf '[mysqld]\nlower_case_table_names=1\nsql_mode=""\ncharacter-set-server=utf8mb4\ncollation-server=utf8mb4_general_ci\n' > /etc/mysql/mariadb.conf.d/99-program.cnf
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql /run/mysqld
  (mysqld_safe >"$run/mysqld.log" 2>&1 &)
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < "$here/db/schema.sql"
mysql -e "CREATE USER IF NOT EXISTS 'program'@'localhost' IDENTIFIED BY 'program';
  CREATE USER IF NOT EXISTS 'program'@'127.0.0.1' IDENTIFIED BY 'program';
  GRANT ALL ON program.* TO 'program'@'localhost'; GRANT ALL ON program.* TO 'program'@'127.0.0.1';"

dotnet build "$here/src" -nologo -v q

pkill -f fastcgi-mono-server4 || true
nginx -s stop -c "$run/nginx.conf" 2>/dev/null || true
cat > "$run/nginx.conf" <<CONF
daemon on;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    server_name localhost;
    charset utf-8;
    root $here/src;
    location / {
      fastcgi_pass 127.0.0.1:9001;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SERVER_NAME \$host;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
    location ^~ /LicS.asmx {
      root $here/stubs/LicS;
      fastcgi_pass 127.0.0.1:9002;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
sleep 1
export MONO_IOMAP=all
(setsid fastcgi-mono-server4 /applications=/:"$here/src" /socket=tcp:127.0.0.1:9001 >"$run/fastcgi.log" 2>&1 &)
(setsid fastcgi-mono-server4 /applications=/:"$here/stubs/LicS" /socket=tcp:127.0.0.1:9002 >"$run/fastcgi-lics.log" 2>&1 &)
nginx -c "$run/nginx.conf"
for i in $(seq 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' http://localhost:8080/Index.aspx || true)
  [ "$code" = 200 ] && break
  sleep 2
done
echo "Program: http://localhost:8080/Index.aspx ($code)"
