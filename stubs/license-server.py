# Stand-in for the address bar's licence server, which this machine lacks: refuses every request (trial,
# activation, upgrade, purchase page), so the licence stays Free.
# Usage: python3 license-server.py [port, 0 for a free one; default 8152]
import http.server, sys


class Handler(http.server.BaseHTTPRequestHandler):
    def refuse(self):
        self.rfile.read(int(self.headers.get('Content-Length', 0)))
        data = b'Refused: this licence server grants no licence.'
        self.send_response(403)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    do_GET = do_POST = refuse


server = http.server.HTTPServer(('localhost', int(sys.argv[1]) if len(sys.argv) > 1 else 8152), Handler)
print(server.server_port, flush=True)
server.serve_forever()
