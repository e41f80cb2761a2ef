#!/usr/bin/env bash
# Stand-in for the Jet database file: starts MariaDB on this machine when it is not running,
# (re)loads Data/Chinese.sql and makes the account that stubs/OleDb.cs connects with.
# Safe to run again.
set -e
cd "$(dirname "$0")/.."
if ! mysqladmin ping --silent > /dev/null 2>&1; then
	mkdir -p /run/mysqld
	chown mysql:mysql /run/mysqld
	setsid mysqld_safe > /dev/null 2>&1 < /dev/null &
	for i in $(seq 60); do
		mysqladmin ping --silent > /dev/null 2>&1 && break
		sleep 1
	done
fi
mysql < Data/Chinese.sql
mysql -e "CREATE USER IF NOT EXISTS 'chinesestudy'@'localhost' IDENTIFIED BY 'chinesestudy'; GRANT SELECT ON Chinese.* TO 'chinesestudy'@'localhost';"
