#!/bin/bash
# ./run.sh start : 패키지 설치, MariaDB 시작(첫 실행 때 db/schema.sql 과 시험 데이터 적재), 빌드, 사이트 시작 (127.0.0.1:8080)
# ./run.sh test  : 위와 같이 하되 DB 를 새로 적재하고 시험을 돌린 뒤 사이트를 멈춘다
# ./run.sh stop  : 이 스크립트가 시작한 사이트를 멈춘다
set -e
cd "$(dirname "$0")"
ROOT=$PWD; RUN=$ROOT/.run; PORT=${PORT:-8080}; FCGI=${FCGI:-9000}; DB=${GARVEDOR_DB:-garvedor}
mkdir -p "$RUN"

pkgs() {
  command -v fastcgi-mono-server4 >/dev/null && command -v mariadb >/dev/null && command -v nginx >/dev/null && return
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q --no-install-recommends mono-complete \
    mono-fastcgi-server4 nginx-light libmono-microsoft-web-infrastructure1.0-cil mariadb-server mariadb-client curl
}

db() {
  install -d -m 0755 -o mysql -g root /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
  mariadb-admin ping >/dev/null 2>&1 || service mariadb start >/dev/null
  if [ "$1" = fresh ] || ! mariadb -e "use $DB" 2>/dev/null; then
    cat db/schema.sql tests/GARVEDOR.BO.Tests/data/*.sql | sed "s/\bgarvedor\b/$DB/g" | mariadb --default-character-set=utf8mb4
  fi
}

stop() {
  for f in "$RUN"/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"; done; return 0
}

start() {
  stop
  dotnet build src/GARVEDOR.BO/GARVEDOR.BO.csproj -nologo -v q
  sed "s#@PORT@#$PORT#; s#@FCGI@#$FCGI#; s#@ROOT@#$ROOT/src/GARVEDOR.BO#; s#@RUN@#$RUN#g" nginx.conf > "$RUN/nginx.conf"
  fastcgi-mono-server4 /applications=/:"$ROOT/src/GARVEDOR.BO" /socket=tcp:127.0.0.1:$FCGI > "$RUN/fcgi.log" 2>&1 &
  echo $! > "$RUN/fcgi.pid"
  nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
  echo $! > "$RUN/nginx.pid"
  for i in $(seq 60); do curl -sf -o /dev/null "http://127.0.0.1:$PORT/account/login" && return; sleep 2; done
  echo "site did not start"; exit 1
}

case "$1" in
  start) pkgs; db; start ;;
  test) pkgs; db fresh; start; trap stop EXIT; GARVEDOR_URL=http://127.0.0.1:$PORT dotnet test tests/GARVEDOR.BO.Tests ;;
  stop) stop ;;
  *) echo "usage: ./run.sh start|test|stop"; exit 2 ;;
esac
