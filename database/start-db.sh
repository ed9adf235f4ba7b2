#!/usr/bin/env bash
# Starts MariaDB (Debian's package) for FATCA_Return, creates the database fatca_return and its
# user fatca, and loads schema.sql. Safe to run again: existing data stays.
set -e
here=$(cd "$(dirname "$0")" && pwd)
cnf=/etc/mysql/mariadb.conf.d/99-fatca-return.cnf
if [ ! -f "$cnf" ]; then
  printf '[mysqld]\nlower_case_table_names=1\nsecure_file_priv=""\n' > "$cnf"
  /etc/init.d/mariadb stop >/dev/null 2>&1 || true
fi
mysqladmin ping >/dev/null 2>&1 || /etc/init.d/mariadb start
mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS fatca_return;
CREATE USER IF NOT EXISTS 'fatca'@'localhost' IDENTIFIED BY 'fatca';
GRANT ALL ON fatca_return.* TO 'fatca'@'localhost';
GRANT FILE ON *.* TO 'fatca'@'localhost';
SQL
mysql -uroot fatca_return < "$here/schema.sql"
