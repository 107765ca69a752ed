# Stand-in for the address bar's update server, which this machine lacks: answers every GET with the file
# that holds the newest version (first line) and its download page (second line), read anew each time.
# Usage: python3 update-server.py [port, 0 for a free one; default 8151] [file; default version.txt here]
import http.server, os, sys

port = int(sys.argv[1]) if len(sys.argv) > 1 else 8151
path = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'version.txt')


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(path, 'rb') as f:
            data = f.read()
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


server = http.server.HTTPServer(('localhost', port), Handler)
print(server.server_port, flush=True)
server.serve_forever()
