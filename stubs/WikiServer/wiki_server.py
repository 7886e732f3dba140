#!/usr/bin/env python3
# Stand-in for a MediaWiki server, written from this program's calls (Publish to Wiki): it answers the
# action API at <any path>/api.php (GET or POST, form or multipart, format=xml or json) for
# action=query&meta=tokens (type=login or csrf), action=login (lgname, lgpassword, lgtoken), action=upload
# (filename, file, token) and action=edit (title, text, token). The login is checked against the user and
# password it is started with; the session is a cookie. Pages are kept as <title>.wiki and uploaded files
# under their name in the store folder.
#
#   python3 stubs/WikiServer/wiki_server.py --user u --password p --port 8442 --store /tmp/wiki
#   In the wizard: server http://127.0.0.1:8442, user u, the password p.

import argparse
import email.parser
import json
import os
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit
from xml.sax.saxutils import quoteattr

COOKIE = "wikisession"
ANONYMOUS_TOKEN = "+\\"


def to_xml(name, value):
    attributes = "".join(" %s=%s" % (key, quoteattr(str(item))) for key, item in value.items() if not isinstance(item, dict))
    children = "".join(to_xml(key, item) for key, item in value.items() if isinstance(item, dict))
    return "<%s%s>%s</%s>" % (name, attributes, children, name) if children else "<%s%s/>" % (name, attributes)


def safe_name(text):
    name = "".join("_" if char in '/\\\0' else char for char in text).strip()
    return name if name not in ("", ".", "..") else "_"


class WikiHandler(BaseHTTPRequestHandler):
    """Answers the action API; every other path is 404."""

    user = None
    password = None
    store = None
    sessions = {}

    def do_GET(self):
        self.handle_api(dict(parse_qsl(urlsplit(self.path).query)), {})

    def do_POST(self):
        fields = dict(parse_qsl(urlsplit(self.path).query))
        files = {}
        body = self.rfile.read(int(self.headers.get("Content-Length", "0")))
        kind = self.headers.get("Content-Type", "")
        if kind.startswith("multipart/form-data"):
            message = email.parser.BytesParser().parsebytes(b"Content-Type: " + kind.encode("latin-1") + b"\r\n\r\n" + body)
            for part in message.get_payload():
                name = part.get_param("name", header="content-disposition")
                if part.get_param("filename", header="content-disposition") is not None:
                    files[name] = part.get_payload(decode=True)
                else:
                    fields[name] = part.get_payload(decode=True).decode("utf-8")
        else:
            fields.update(parse_qsl(body.decode("utf-8"), keep_blank_values=True))
        self.handle_api(fields, files)

    def handle_api(self, fields, files):
        if not urlsplit(self.path).path.endswith("api.php"):
            self.send_response(404)
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        cookie_header = self.headers.get("Cookie", "")
        cookies = dict(item.strip().split("=", 1) for item in cookie_header.split(";") if "=" in item)
        session_id = cookies.get(COOKIE)
        new_cookie = None
        if session_id not in self.sessions:
            session_id = secrets.token_hex(16)
            self.sessions[session_id] = {}
            new_cookie = session_id
        session = self.sessions[session_id]
        result = self.run(fields, files, session)
        self.reply(result, fields.get("format", "json"), new_cookie)

    def run(self, fields, files, session):
        action = fields.get("action")
        if action == "query" and fields.get("meta") == "tokens":
            if fields.get("type", "csrf") == "login":
                session["logintoken"] = secrets.token_hex(16) + "+\\"
                return {"batchcomplete": "", "query": {"tokens": {"logintoken": session["logintoken"]}}}
            return {"batchcomplete": "", "query": {"tokens": {"csrftoken": session.get("csrftoken", ANONYMOUS_TOKEN)}}}
        if action == "login":
            if not session.get("logintoken") or fields.get("lgtoken") != session.get("logintoken"):
                return {"login": {"result": "Failed", "reason": "Unable to continue login. Your session most likely timed out."}}
            if fields.get("lgname") != self.user or fields.get("lgpassword") != self.password:
                return {"login": {"result": "Failed", "reason": "Incorrect username or password entered. Please try again."}}
            session["user"] = self.user
            session["csrftoken"] = secrets.token_hex(16) + "+\\"
            return {"login": {"result": "Success", "lguserid": "1", "lgusername": self.user}}
        if action in ("upload", "edit"):
            if not session.get("user"):
                return error("notloggedin", "Please log in to do this.")
            if fields.get("token") != session.get("csrftoken"):
                return error("badtoken", "Invalid CSRF token.")
            if action == "upload":
                if not fields.get("filename") or "file" not in files:
                    return error("missingparam", "The filename and file parameters are needed.")
                with open(os.path.join(self.store, safe_name(fields["filename"])), "wb") as stream:
                    stream.write(files["file"])
                return {"upload": {"result": "Success", "filename": fields["filename"]}}
            if not fields.get("title") or "text" not in fields:
                return error("missingparam", "The title and text parameters are needed.")
            with open(os.path.join(self.store, safe_name(fields["title"]) + ".wiki"), "w", encoding="utf-8") as stream:
                stream.write(fields["text"])
            return {"edit": {"result": "Success", "title": fields["title"]}}
        return error("badvalue", "Unrecognized value for parameter \"action\".")

    def reply(self, result, form, new_cookie):
        if form == "xml":
            body = ('<?xml version="1.0"?>' + to_xml("api", result)).encode("utf-8")
            kind = "text/xml; charset=utf-8"
        else:
            body = json.dumps(result).encode("utf-8")
            kind = "application/json; charset=utf-8"
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        if new_cookie:
            self.send_header("Set-Cookie", "%s=%s; path=/; HttpOnly" % (COOKIE, new_cookie))
        self.end_headers()
        self.wfile.write(body)


def error(code, info):
    return {"error": {"code": code, "info": info}}


def main():
    parser = argparse.ArgumentParser(description=__doc__)
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    parser.add_argument("--port", type=int, default=8442)
    parser.add_argument("--store", required=True)
    args = parser.parse_args()
    WikiHandler.user = args.user
    WikiHandler.password = args.password
    WikiHandler.store = os.path.abspath(args.store)
    os.makedirs(WikiHandler.store, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), WikiHandler)
    print("Wiki stand-in on http://127.0.0.1:%d/api.php, store %s" % (args.port, WikiHandler.store), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        sys.exit(0)


if __name__ == "__main__":
    main()
