#!/usr/bin/env python3
"""Stand-in for the three sites that BDPOST's lookup asks: the who.is whois pages, Baidu's and
Google's site: searches. One HTTP proxy on 127.0.0.1 (port from the argument) that answers
absolute-URL requests from the data files beside it:
  whois.tsv  registered names, a tab, their expiry date
  tlds.txt   the top-level domains the whois registry serves
  index.txt  page addresses indexed by both search engines
Any other host or path gets 404."""
import http.server
import os
import sys
from urllib.parse import parse_qs, unquote, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))


def read(name):
    with open(os.path.join(HERE, name), encoding="utf-8") as f:
        return [line.strip() for line in f if line.strip()]


REGISTERED = dict(line.split("\t") for line in read("whois.tsv"))
TLDS = set(read("tlds.txt"))
PAGES = [urlsplit(line).hostname for line in read("index.txt")]


def whois(name):
    if name in REGISTERED:
        return "Domain Name: %s\nExpiration Date: %s\n" % (name, REGISTERED[name])
    if name.rsplit(".", 1)[-1] not in TLDS:
        return "Please double check your input."
    return "%s appears to be available." % name


def indexed(site):
    return sum(1 for host in PAGES if host == site or host.endswith("." + site))


class Handler(http.server.BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        status, encoding, body = 200, "utf-8", None
        if url.hostname == "www.who.is" and url.path.startswith("/whois/"):
            body = "<html><body>%s</body></html>" % whois(unquote(url.path[7:]).strip("/"))
        elif url.hostname == "www.baidu.com" and url.path == "/s" and "wd" in query:
            count = indexed(query["wd"][0].replace("site:", "", 1))
            body = "<html><body>%s</body></html>" % ("找到相关结果数%d个" % count if count else "")
            encoding = "gb2312"
        elif url.hostname == "www.google.com.hk" and url.path == "/search" and "q" in query:
            count = indexed(query["q"][0].replace("site:", "", 1))
            body = "<html><body>%s</body></html>" % ("找到约 %d 条结果" % count if count else "")
        else:
            status, body = 404, "<html><body>404 Not Found</body></html>"
        data = body.encode(encoding)
        self.send_response(status)
        self.send_header("Content-Type", "text/html; charset=" + encoding)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
