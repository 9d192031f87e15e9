# Stand-in for the activation server (config.json "urlActivaciones", used by modelos/ConsultasWeb):
# registro/demo/disponible and registro/demo always refuse with an error code and its comentario,
# every value a JSON string, all four keys present. It never makes or accepts a licence.
# Usage: python3 activaciones.py [puerto]   (default 8093, listens on 127.0.0.1 only)
import json, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NEGATIVA = {"result": "0", "error": "4",
            "comentario": "No hay licencia de prueba disponible para este equipo.",
            "licencia": ""}


class Activaciones(BaseHTTPRequestHandler):
    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        conocida = self.path.split("?")[0].strip("/") in ("registro/demo/disponible", "registro/demo")
        datos = json.dumps(NEGATIVA if conocida else {"error": "no existe"}).encode("utf-8")
        self.send_response(200 if conocida else 404)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8093), Activaciones).serve_forever()
