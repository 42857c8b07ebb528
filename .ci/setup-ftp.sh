#!/usr/bin/env bash
# FTP server for the updater (UptodataClient / UptodataRootSpace): vsftpd on 127.0.0.1:21 with the local
# test account uptodata/uptodata, chrooted to /srv/uptodata-ftp. Safe to run again: each step checks first.
set -euo pipefail
ROOT=/srv/uptodata-ftp
CONF=/etc/vsftpd-uptodata.conf
if ! command -v vsftpd >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq vsftpd >/dev/null
fi
id uptodata >/dev/null 2>&1 || useradd -d "$ROOT" -s /usr/sbin/nologin uptodata
echo 'uptodata:uptodata' | chpasswd
mkdir -p "$ROOT" /var/run/vsftpd/empty
chown uptodata: "$ROOT"
# Own PAM service without pam_shells, so the account needs no login shell.
printf 'auth required pam_unix.so\naccount required pam_unix.so\nsession required pam_unix.so\n' > /etc/pam.d/vsftpd-uptodata
cat > "$CONF" <<'CFG'
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=21
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chroot_local_user=YES
allow_writeable_chroot=YES
secure_chroot_dir=/var/run/vsftpd/empty
pam_service_name=vsftpd-uptodata
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=40000
pasv_max_port=40100
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
CFG
if ! (exec 3<>/dev/tcp/127.0.0.1/21) 2>/dev/null; then
  vsftpd "$CONF"
  for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/21) 2>/dev/null && break; sleep 0.1; done
fi
(exec 3<>/dev/tcp/127.0.0.1/21) 2>/dev/null || { echo "setup-ftp: vsftpd did not start on 127.0.0.1:21" >&2; exit 1; }
