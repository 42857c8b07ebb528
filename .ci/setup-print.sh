#!/usr/bin/env bash
# Print server for the program's printing (map view, graph, tables): CUPS listening on 127.0.0.1:631 (and its local
# socket) with one queue "PDF", the default printer, on the cups-pdf file printer. Every job becomes a PDF file named
# after the job's title in /var/spool/cups-pdf/<user>. Safe to run again: each step checks first.
set -euo pipefail
if ! command -v cupsd >/dev/null || [ ! -e /usr/lib/cups/backend/cups-pdf ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null
fi
sed -i 's|^Out .*|Out /var/spool/cups-pdf/${USER}|' /etc/cups/cups-pdf.conf
sed -i 's|^Listen localhost:631|Listen 127.0.0.1:631|' /etc/cups/cupsd.conf
mkdir -p /var/spool/cups-pdf /run/cups
if ! lpstat -r 2>/dev/null | grep -q 'is running'; then
  cupsd
  for i in $(seq 1 100); do lpstat -r 2>/dev/null | grep -q 'is running' && break; sleep 0.1; done
fi
lpstat -r | grep -q 'is running' || { echo "setup-print: cupsd did not start" >&2; exit 1; }
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
cupsenable PDF; cupsaccept PDF; lpadmin -d PDF
# cups-pdf makes a user's output folder only at that user's first job; the tests list it before their first job, so
# it is made here for the user who runs them, as cups-pdf makes it (the user's own, mode 0700).
u=${SUDO_USER:-$(id -un)}
[ -d "/var/spool/cups-pdf/$u" ] || install -d -m 700 -o "$u" -g "$(id -gn "$u")" "/var/spool/cups-pdf/$u"
