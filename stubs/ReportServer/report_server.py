#!/usr/bin/env python3
"""Stand-in for the vendor's error report server (Constants.errorReportAddress), which can't be had.

Usage: report_server.py PORT [FILE]. Listens on 127.0.0.1:PORT. A POST whose form body has the
field "data" gets that field decoded and appended to FILE (reports.txt by default), and is
answered OK; any other request gets 400. The program reaches it through http_proxy."""
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer

REPORTS = sys.argv[2] if len(sys.argv) > 2 else "reports.txt"


class ReportHandler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("ascii")
        data = urllib.parse.parse_qs(body).get("data")
        if not data:
            self.send_error(400, "no data field")
            return
        with open(REPORTS, "a", encoding="utf-8") as reports:
            reports.write(data[0] + "\n")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", "2")
        self.end_headers()
        self.wfile.write(b"OK")


HTTPServer(("127.0.0.1", int(sys.argv[1])), ReportHandler).serve_forever()
