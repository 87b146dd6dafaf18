#!/bin/sh
# Installs MariaDB where it is missing, starts it, and creates the leaderboard's databases (game, and game_test for the tests), user and table.
set -e
cd "$(dirname "$0")"
if [ ! -x /usr/sbin/mariadbd ]; then
	apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
for db in game game_test; do
	mariadb -e "CREATE DATABASE IF NOT EXISTS $db; CREATE USER IF NOT EXISTS 'game'@'localhost' IDENTIFIED BY 'game'; GRANT ALL ON $db.* TO 'game'@'localhost';"
	mariadb $db < src/schema.sql
done
