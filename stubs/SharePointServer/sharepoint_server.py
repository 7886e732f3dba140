#!/usr/bin/env python3
# Stand-in for a SharePoint server, written from this program's calls (Publish to SharePoint): it takes
# HTTP PUT of a file under /<document library>/<file> with HTTP Basic credentials, checks them against the
# user and password it is started with (401 otherwise) and keeps each file under its path in the store folder.
#
#   python3 stubs/SharePointServer/sharepoint_server.py --user u --password p --port 8441 --store /tmp/sharepoint
#   In the wizard: server http://127.0.0.1:8441, user u, the password p, any document library.

import argparse
import base64
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit


class SharePointHandler(BaseHTTPRequestHandler):
    """Stores the body of each authorised PUT."""

    credentials = None
    store = None

    def do_PUT(self):
        length = int(self.headers.get("Content-Length", "0"))
        body = self.rfile.read(length)
        if not self.authorised():
            self.send_response(401)
            self.send_header("WWW-Authenticate", 'Basic realm="SharePoint"')
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        parts = [unquote(part) for part in urlsplit(self.path).path.split("/") if part]
        if len(parts) < 2 or any(part in (".", "..") for part in parts):
            self.answer(400)
            return
        target = os.path.join(self.store, *parts)
        existed = os.path.exists(target)
        os.makedirs(os.path.dirname(target), exist_ok=True)
        with open(target, "wb") as stream:
            stream.write(body)
        self.answer(200 if existed else 201)

    def authorised(self):
        header = self.headers.get("Authorization", "")
        if not header.startswith("Basic "):
            return False
        try:
            return base64.b64decode(header[6:]).decode("utf-8") == self.credentials
        except ValueError:
            return False

    def answer(self, status):
        self.send_response(status)
        self.send_header("Content-Length", "0")
        self.end_headers()


def main():
    parser = argparse.ArgumentParser(description=__doc__)
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    parser.add_argument("--port", type=int, default=8441)
    parser.add_argument("--store", required=True)
    args = parser.parse_args()
    SharePointHandler.credentials = args.user + ":" + args.password
    SharePointHandler.store = os.path.abspath(args.store)
    os.makedirs(SharePointHandler.store, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), SharePointHandler)
    print("SharePoint stand-in on http://127.0.0.1:%d, store %s" % (args.port, SharePointHandler.store), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        sys.exit(0)


if __name__ == "__main__":
    main()
