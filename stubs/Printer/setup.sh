#!/bin/bash
# Stand-in for the user's printer: Debian's CUPS with the cups-pdf printer "PDF", made the default.
# Every page printed lands as a PDF in ~/PDF of the printing user (cups-pdf.conf: Out ${HOME}/PDF).
# Idempotent: installs the packages when missing, starts cupsd when it is not running, adds the printer once.
set -e

if ! command -v cupsd >/dev/null 2>&1 || [ ! -e /usr/lib/cups/backend/cups-pdf ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends cups printer-driver-cups-pdf
fi

if ! lpstat -r 2>/dev/null | grep -q "scheduler is running"; then
    /usr/sbin/cupsd
    for _ in $(seq 1 30); do
        lpstat -r 2>/dev/null | grep -q "scheduler is running" && break
        sleep 1
    done
fi

if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E 2>/dev/null
fi
lpoptions -d PDF >/dev/null
echo "printer PDF ready; PDFs land in $HOME/PDF"
