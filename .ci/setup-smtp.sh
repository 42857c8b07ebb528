#!/usr/bin/env bash
# Local SMTP servers for the e-mail tests (part IxtaVex): Debian's python3-aiosmtpd on
# 127.0.0.1:587 with STARTTLS, accepting any login after STARTTLS, and on 127.0.0.1:2525 without
# SSL or login (a profile's port and SSL choice), storing each message in the Maildir /var/mail/ixtavex-smtp
# (the second one's in /var/mail/ixtavex-smtp-2525).
# Its certificate is signed by a local CA that is added to the system and Mono trust stores.
# Idempotent: keys, trust and the server are made only when missing.
set -euo pipefail
dir=/var/lib/ixtavex-smtp
mail=/var/mail/ixtavex-smtp
mkdir -p "$dir" "$mail/tmp" "$mail/new" "$mail/cur" "$mail-2525/tmp" "$mail-2525/new" "$mail-2525/cur"
dpkg -s python3-aiosmtpd >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq python3-aiosmtpd >/dev/null; }

if [ ! -s "$dir/server.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=IxtaVex test SMTP CA" \
    -keyout "$dir/ca.key" -out "$dir/ca.crt" -addext "basicConstraints=critical,CA:TRUE" \
    -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=127.0.0.1" -keyout "$dir/server.key" -out "$dir/server.csr" 2>/dev/null
  printf 'subjectAltName=DNS:127.0.0.1,DNS:localhost,IP:127.0.0.1\nextendedKeyUsage=serverAuth\n' > "$dir/ext.cnf"
  openssl x509 -req -in "$dir/server.csr" -CA "$dir/ca.crt" -CAkey "$dir/ca.key" -CAcreateserial \
    -days 3650 -extfile "$dir/ext.cnf" -out "$dir/server.crt" 2>/dev/null
fi
if ! cmp -s "$dir/ca.crt" /usr/local/share/ca-certificates/ixtavex-smtp-ca.crt; then
  cp "$dir/ca.crt" /usr/local/share/ca-certificates/ixtavex-smtp-ca.crt
  update-ca-certificates >/dev/null 2>&1 || true
fi
# Mono reads its own store; cert-sync copies the system bundle into it.
if command -v cert-sync >/dev/null; then cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1 || true; fi

cat > "$dir/server.py" <<'PY'
import ssl, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
ctx.load_cert_chain('/var/lib/ixtavex-smtp/server.crt', '/var/lib/ixtavex-smtp/server.key')
# Mono's TLS client offers older protocol versions and signature algorithms; accept them.
ctx.minimum_version = ssl.TLSVersion.TLSv1
ctx.set_ciphers('DEFAULT:@SECLEVEL=0')
controller = Controller(Mailbox('/var/mail/ixtavex-smtp'), hostname='127.0.0.1', port=587,
                        tls_context=ctx, require_starttls=True,
                        authenticator=lambda server, session, envelope, mechanism, auth_data: AuthResult(success=True),
                        auth_required=False, auth_require_tls=True)
controller.start()
Controller(Mailbox('/var/mail/ixtavex-smtp-2525'), hostname='127.0.0.1', port=2525).start()
while True:
    time.sleep(3600)
PY

if [ -s "$dir/server.pid" ] && ! cmp -s "$dir/server.py" "$dir/server.py.running" 2>/dev/null; then kill "$(cat "$dir/server.pid")" 2>/dev/null || true; sleep 0.5; fi
listening() { /usr/bin/python3 -c 'import socket,sys; s=socket.socket(); s.settimeout(1); sys.exit(s.connect_ex(("127.0.0.1",587)))'; }
if ! listening; then
  nohup /usr/bin/python3 "$dir/server.py" >"$dir/server.log" 2>&1 &
  echo $! > "$dir/server.pid"
  cp "$dir/server.py" "$dir/server.py.running"
  for i in $(seq 1 50); do listening && break; sleep 0.2; done
fi
listening
