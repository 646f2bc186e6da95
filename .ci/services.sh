#!/usr/bin/env bash
# Installs (once) and starts what WelteVan needs on this machine: Mono, Xvfb, MariaDB with the
# schema and the account that Program names, Firebird, and the portal stand-in.
set -e
cd "$(dirname "$0")/.."
paquetes="mono-complete xvfb xauth mariadb-server firebird3.0-server firebird3.0-utils mdbtools xdg-utils python3"
if ! dpkg -s $paquetes >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $paquetes >/dev/null
fi
if ! mysqladmin ping >/dev/null 2>&1; then
  (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < sql/weltevan.sql
mysql -e "CREATE USER IF NOT EXISTS 'DB_USER_PLACEHOLDER'@'%' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
  GRANT ALL ON weltevan_fincas.* TO 'DB_USER_PLACEHOLDER'@'%';
  GRANT ALL ON weltevan_importados.* TO 'DB_USER_PLACEHOLDER'@'%';"
# Firebird on localhost:3050 with SYSDBA/masterkey, as the importers name it: the password is
# set while the server is stopped.
if ! pgrep -x firebird >/dev/null; then
  echo "create or alter user SYSDBA password 'masterkey'; commit;" |
    su -s /bin/sh firebird -c "isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb" >/dev/null
  (su -s /bin/sh firebird -c /usr/sbin/firebird >/dev/null 2>&1 &)
  for i in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 0.5; done
fi
# Portal stand-in on the port that App.config's UrlPortal names.
puerto=$(sed -n 's|.*<value>http://127.0.0.1:\([0-9]*\)</value>.*|\1|p' src/App.config)
if ! (exec 3<>/dev/tcp/127.0.0.1/$puerto) 2>/dev/null; then
  (nohup python3 stubs/portal/portal.py >/dev/null 2>&1 &)
  for i in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/$puerto) 2>/dev/null && break; sleep 0.5; done
fi
