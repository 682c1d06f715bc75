#!/usr/bin/env python3
"""Stand-in for the web page that the game's connectivity check fetches (not that site's content).

Serves, on 127.0.0.1 at the port given (default 8080), a small HTML page for any GET, whose opening tag
carries itemtype "http://schema.org/WebPage" as a search engine's home page does. Start the game with
http_proxy=http://127.0.0.1:PORT and the check's request reaches this page with no change to the code.
"""
import http.server
import sys

PAGE = (b'<!doctype html><html itemscope="" itemtype="http://schema.org/WebPage" lang="en">'
        b'<head><title>Search</title></head><body>Search</body></html>')


class Page(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=UTF-8")
        self.send_header("Content-Length", str(len(PAGE)))
        self.end_headers()
        self.wfile.write(PAGE)

    def log_message(self, format, *args):
        sys.stderr.write("[web] %s\n" % (format % args))


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    http.server.ThreadingHTTPServer(("127.0.0.1", port), Page).serve_forever()
