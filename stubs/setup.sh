#!/bin/bash
# Prepares this machine for the Firebird data provider: installs Mono, Xvfb and Firebird 3.0 from
# Debian when missing, starts the Firebird server on localhost:3050, makes the login
# UPDATER/updater valid and creates the stand-in destinations database from destinations.sql.
# Safe to run again. Must run as root.
set -e

HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
DB=/var/lib/firebird/3.0/data/destinations.fdb
SEC_DB=/var/lib/firebird/3.0/system/security3.fdb
FB_USER=UPDATER
FB_PASSWORD=updater

missing=""
for p in mono-complete xvfb xauth firebird3.0-server firebird3.0-utils; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q 'install ok installed' || missing="$missing $p"
done
if [ -n "$missing" ]; then
    echo "setup: installing$missing"
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq $missing >/dev/null
fi

as_firebird() { runuser -u firebird -- "$@"; }
answers() { (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; }
login_ok() { fbsvcmgr localhost:service_mgr -user "$FB_USER" -password "$FB_PASSWORD" info_server_version >/dev/null 2>&1; }

if ! pidof /usr/sbin/firebird >/dev/null; then
    # The server is down, so the security database is free: set the login in embedded mode.
    echo "CREATE OR ALTER USER $FB_USER PASSWORD '$FB_PASSWORD';" \
        | as_firebird isql-fb -q -bail -user SYSDBA "$SEC_DB"
    mkdir -p /run/firebird3.0
    chown firebird:firebird /run/firebird3.0
    chmod 0770 /run/firebird3.0
    as_firebird /usr/sbin/fbguard -daemon -forever -pidfile /run/firebird3.0/firebird.pid </dev/null >/dev/null 2>&1
fi
for i in $(seq 1 30); do
    answers && break
    sleep 1
done
answers || { echo "setup: Firebird does not answer on localhost:3050" >&2; exit 1; }

if ! login_ok; then
    # The running server holds the security database, so go through it as SYSDBA, whose password
    # Debian's package keeps in SYSDBA.password.
    ISC_PASSWORD=$(. /etc/firebird/3.0/SYSDBA.password && echo "$ISC_PASSWORD")
    for action in action_add_user action_modify_user; do
        fbsvcmgr localhost:service_mgr -user SYSDBA -password "$ISC_PASSWORD" $action \
            sec_username "$FB_USER" sec_password "$FB_PASSWORD" >/dev/null 2>&1 && break
    done
    login_ok || { echo "setup: cannot log in to Firebird as $FB_USER" >&2; exit 1; }
fi

if [ ! -e "$DB" ]; then
    # Embedded mode as the server's user, so the file belongs to firebird and UPDATER owns the
    # database.
    if ! { echo "CREATE DATABASE '$DB' USER '$FB_USER' DEFAULT CHARACTER SET UTF8;"; cat "$HERE/destinations.sql"; } \
        | as_firebird isql-fb -q -bail; then
        rm -f "$DB"
        echo "setup: could not create $DB" >&2
        exit 1
    fi
    echo "setup: created $DB"
fi
