"""Stand-in for the servers the scripts call (promo API and art, tracker and dashboard, IP lookup).
Serves on loopback as an HTTP proxy and runs the command given with http_proxy pointing at it."""
import json, os, socket, subprocess, sys, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
reports = []


def load(name):
    with open(os.path.join(HERE, name), 'rb') as f:
        return f.read()


class Proxy(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host, path = url.hostname or self.headers['Host'], url.path
        body, kind = None, 'text/plain'
        if host == 'api.promo-host.example' and path == '/index.php':
            promo = json.loads(load('promos.json')).get(parse_qs(url.query).get('id', [''])[0])
            if promo:
                body, kind = json.dumps(promo).encode(), 'application/json'
        elif host == 'promo-host.example' and path == '/mtr.php':
            reports.append(url.query)
            body = b'OK'
        elif host == 'promo-host.example' and path == '/':
            body = '\n'.join(reports).encode()
        elif host == 'promo-host.example' and os.path.isfile(os.path.join(HERE, os.path.basename(path))):
            body, kind = load(os.path.basename(path)), 'image/png' if path.endswith('.png') else 'text/plain'
        elif host == 'ipinfo.io' and path == '/json':
            ip = self.client_address[0]
            info = dict(ip=ip, hostname=socket.getfqdn(ip), **json.loads(load('ipinfo.json')))
            body, kind = json.dumps(info).encode(), 'application/json'
        if body is None:
            return self.send_error(404)
        self.send_response(200)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', 0), Proxy)
    threading.Thread(target=server.serve_forever, daemon=True).start()
    proxy = 'http://127.0.0.1:%d' % server.server_port
    sys.exit(subprocess.run(sys.argv[1:], env=dict(os.environ, http_proxy=proxy, HTTP_PROXY=proxy)).returncode)
