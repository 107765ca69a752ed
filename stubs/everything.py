#!/usr/bin/env python3
# Stand-in for Everything (voidtools), the file name search that the not-found prompt's Text Search opens, which this
# machine lacks. Like Everything's HTTP server it answers GET /?search=WORDS on this machine with a page that lists
# the files and folders under the root (default: the home folder) whose names hold every word.
# Start: python3 stubs/everything.py [port, default 8160, as the setting EverythingSearchAddress] [root]
import html, http.server, os, sys, urllib.parse

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8160
ROOT = sys.argv[2] if len(sys.argv) > 2 else os.path.expanduser("~")


class Search(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        query = urllib.parse.parse_qs(urllib.parse.urlparse(self.path).query)
        words = query.get("search", [""])[0].lower().split()
        found = [os.path.join(folder, name) for folder, folders, files in os.walk(ROOT) for name in folders + files
                 if words and all(word in name.lower() for word in words)][:1000]
        items = "".join('<li><a href="%s">%s</a></li>' % (html.escape(urllib.parse.urljoin("file:", urllib.parse.quote(path))), html.escape(path)) for path in found)
        body = "<html><head><title>%s - Everything</title></head><body><p>%d objects</p><ul>%s</ul></body></html>" % (
            html.escape(" ".join(words)), len(found), items)
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.end_headers()
        self.wfile.write(body.encode("utf-8"))


http.server.HTTPServer(("127.0.0.1", PORT), Search).serve_forever()
