#!/usr/bin/env bash
# Stand-in for the Windows domain sign-in: a Kerberos realm on loopback, made from Debian's krb5-kdc,
# krb5-admin-server and krb5-user, with all its files in one folder (no system file is changed).
# It starts the KDC, makes a principal for the person who runs it and obtains a ticket for it with
# kinit, and makes the service principals that SqlClient asks for, MSSQLSvc/<host>:<port>, and
# MSSQLSvc/<host> for a server name without a port, with a keytab for the SQL Server stand-in.
#   stubs/Kerberos/realm.sh [FOLDER] [SQL_PORT] [KDC_PORT]    (krb, 1433, 8800)
#   . FOLDER/env    in the shells of the SQL Server stand-in and of the program
# Without a ticket: kdestroy. Stop the KDC: kill $(cat FOLDER/kdc.pid)
set -euo pipefail
dir=$(realpath -m "${1:-krb}")
port=${2:-1433}
kdc_port=${3:-8800}
realm=SQLTOOL.TEST
user=$(id -un)
# The client names the server by the host name that 127.0.0.1 resolves to.
host=$(getent hosts 127.0.0.1 | awk '{ print $2; exit }')

mkdir -p "$dir"
cat > "$dir/krb5.conf" <<CONF
[libdefaults]
    default_realm = $realm
    dns_lookup_kdc = false
    dns_lookup_realm = false
    rdns = false
[realms]
    $realm = {
        kdc = 127.0.0.1:$kdc_port
    }
[domain_realm]
    $host = $realm
CONF
cat > "$dir/kdc.conf" <<CONF
[kdcdefaults]
    kdc_ports = $kdc_port
    kdc_tcp_ports = $kdc_port
[realms]
    $realm = {
        database_name = $dir/principal
        key_stash_file = $dir/stash
        acl_file = $dir/kadm5.acl
    }
[logging]
    kdc = FILE:$dir/kdc.log
CONF
cat > "$dir/env" <<CONF
export KRB5_CONFIG=$dir/krb5.conf KRB5_KDC_PROFILE=$dir/kdc.conf KRB5CCNAME=FILE:$dir/ccache KRB5_KTNAME=FILE:$dir/sql.keytab
CONF
. "$dir/env"

if [ ! -f "$dir/principal" ]; then
    kdb5_util create -s -r "$realm" -P "$(head -c 24 /dev/urandom | base64)" >/dev/null
fi
for principal in "$user" "MSSQLSvc/$host:$port" "MSSQLSvc/$host"; do
    kadmin.local -q "getprinc $principal" 2>/dev/null | grep -q "^Principal:" || kadmin.local -q "addprinc -randkey $principal" >/dev/null 2>&1
done
kadmin.local -q "ktadd -k $dir/user.keytab $user" >/dev/null
kadmin.local -q "ktadd -k $dir/sql.keytab MSSQLSvc/$host:$port MSSQLSvc/$host" >/dev/null

if [ ! -f "$dir/kdc.pid" ] || ! kill -0 "$(cat "$dir/kdc.pid")" 2>/dev/null; then
    krb5kdc -P "$dir/kdc.pid"
fi
for i in $(seq 50); do kinit -k -t "$dir/user.keytab" "$user" 2>/dev/null && break; sleep 0.1; done
klist
