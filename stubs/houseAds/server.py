#!/usr/bin/env python3
"""Replacement of the house-ads server (not the real one): serves the files of this folder, or of the
folder given, by the last part of the URL's path whatever the host name, on 127.0.0.1 at the port
given. The game keeps its own URL and reaches this server through the http_proxy setting.
Usage: python3 server.py PORT [FOLDER]"""
import functools, http.server, os, posixpath, sys, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return os.path.join(self.directory, posixpath.basename(urllib.parse.urlsplit(path).path))


folder = sys.argv[2] if len(sys.argv) > 2 else os.path.dirname(os.path.abspath(__file__))
handler = functools.partial(Handler, directory=folder)
http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), handler).serve_forever()
