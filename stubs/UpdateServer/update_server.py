#!/usr/bin/env python3
# Stand-in for the PrireNor update server (www.updates.example), written from this program's calls.
# It answers modelerinfo.xml (the program's update check), the deployment manifest
# <autoUpdate folder>/RalviLix.application (DDay.Update's IsUpdateAvailable), the installer (DDay.Update's
# Update) and the download pages, all from the newest release it is given. It is also the HTTP proxy that
# Mono sends the program's requests to (http_proxy=http://127.0.0.1:PORT): absolute-URI request lines for
# any host are answered here. Every request is logged on stdout.
#
#   python3 stubs/UpdateServer/update_server.py --port 8431 --version 1.6.0.0 [--version 1.5.0.1 ...]
#           [--mode AutoUpgrade|Download|Both]
#   http_proxy=http://127.0.0.1:8431 MONO_IOMAP=all mono src/bin/Debug/net48/RalviLix.exe

import argparse
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit
from xml.sax.saxutils import escape

LANGUAGES = ["en", "es", "de", "fr", "pt", "ru", "zh-cn", "nl", "it", "ja"]
BASE = "/modelerupdate"
AUTOUPDATE = BASE + "/autoupdate"
DOWNLOAD = BASE + "/download"
INSTALLER_NAME = "PrireNorModelerSetup.sh"

INSTALLER = """#!/bin/sh
# Installer stand-in for PrireNor Modeler {version}: it records that it was started, with its arguments.
echo "PrireNor Modeler {version} installer started: $*" >> "${{PRIRENOR_INSTALLER_LOG:-/tmp/prirenor-installer.log}}"
"""


def version_key(text):
    return tuple(int(part) for part in text.split("."))


class UpdateHandler(BaseHTTPRequestHandler):
    """Answers one request, whether it names a path (direct) or a whole URL (proxy)."""

    release = None
    mode = None

    def do_GET(self):
        self.answer(True)

    def do_HEAD(self):
        self.answer(False)

    def answer(self, with_body):
        parts = urlsplit(self.path)
        host = parts.netloc or self.headers.get("Host", "www.updates.example")
        path = parts.path
        site = "http://" + host
        if path.endswith("modelerinfo.xml"):
            body, kind = self.modeler_info(site), "text/xml; charset=utf-8"
        elif path.endswith(".application"):
            name = path.rsplit("/", 1)[-1]
            body, kind = self.manifest(name), "application/x-ms-application"
        elif path.endswith("/" + INSTALLER_NAME):
            body, kind = INSTALLER.format(version=self.release), "application/octet-stream"
        elif path.startswith(DOWNLOAD + "/"):
            body = "<html><body><h1>PrireNor Modeler %s</h1><a href=\"%s\">Download</a></body></html>" % (
                self.release, escape(site + BASE + "/" + INSTALLER_NAME))
            kind = "text/html; charset=utf-8"
        else:
            self.send_error(404)
            return
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        if with_body:
            self.wfile.write(data)

    def modeler_info(self, site):
        pages = "".join("<%s>%s%s/%s/</%s>" % (lang, site, DOWNLOAD, lang, lang) for lang in LANGUAGES)
        return ("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<modelerInfo>"
                "<newVersion>%s</newVersion><upgradeMode>%s</upgradeMode>"
                "<installerURL>%s%s/%s</installerURL><autoUpdateURL>%s%s/</autoUpdateURL>"
                "<effectiveDownload>%s</effectiveDownload></modelerInfo>\n" % (
                    self.release, self.mode, site, BASE, INSTALLER_NAME, site, AUTOUPDATE, pages))

    def manifest(self, name):
        return ("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                "<asmv1:assembly xmlns:asmv1=\"urn:schemas-microsoft-com:asm.v1\" manifestVersion=\"1.0\">"
                "<asmv1:assemblyIdentity name=\"%s\" version=\"%s\" publicKeyToken=\"0000000000000000\" "
                "language=\"neutral\" processorArchitecture=\"msil\" />"
                "<asmv1:deployment install=\"true\" /></asmv1:assembly>\n" % (escape(name), self.release))

    def log_message(self, format, *args):
        sys.stdout.write("%s %s\n" % (self.address_string(), format % args))
        sys.stdout.flush()


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the PrireNor update server and proxy.")
    parser.add_argument("--port", type=int, default=8431)
    parser.add_argument("--version", action="append", required=True,
                        help="a released version (repeatable; the newest is offered)")
    parser.add_argument("--mode", default="Both", choices=["AutoUpgrade", "Download", "Both"])
    args = parser.parse_args()

    UpdateHandler.release = max(args.version, key=version_key)
    UpdateHandler.mode = args.mode
    server = ThreadingHTTPServer(("127.0.0.1", args.port), UpdateHandler)
    sys.stdout.write("update server on 127.0.0.1:%d offering %s (%s)\n" % (args.port, UpdateHandler.release, args.mode))
    sys.stdout.flush()
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
