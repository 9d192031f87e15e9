# Stand-in for the invoicing portal (parametros_comercio.urlWS): the SAT catalogue calls of
# WebServicesCatTipoProd/WebServicesCatUnidades, the access check of ParametrosComercioModelo and
# the sales that Ventas_Modelo.insertarVentaPortal posts. Data and access settings: catalogo_sat.json.
# Usage: python3 portal_facturacion.py [puerto]   (default 8091, listens on 127.0.0.1 only)
import base64, json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DATOS = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "catalogo_sat.json"), encoding="utf-8"))
ACCESO = DATOS["acceso"]
VENTAS = []  # sales kept while the portal runs


def sin(lista, clave):
    return [{k: v for k, v in d.items() if k != clave} for d in lista]


class Portal(BaseHTTPRequestHandler):
    def responder(self, cuerpo, estado=200):
        datos = json.dumps(cuerpo, ensure_ascii=False).encode("utf-8")
        self.send_response(estado)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def autorizado(self):
        esperado = base64.b64encode((ACCESO["usuario"] + ":" + ACCESO["password"]).encode()).decode()
        return self.headers.get("Authorization", "") == "Basic " + esperado

    def do_GET(self):
        p = self.path.split("?")[0].strip("/").split("/")
        if p == ["division-product"]:
            return self.responder(DATOS["divisiones"])
        if p == ["cat-unidades"]:
            return self.responder(DATOS["unidades"])
        if len(p) == 3 and p[:2] == ["api", "group-product"] and p[2].isdigit():
            return self.responder(sin([g for g in DATOS["grupos"] if g["pkDivision"] == int(p[2])], "pkDivision"))
        if len(p) == 3 and p[:2] == ["api", "cat-producto"] and p[2].isdigit():
            g = int(p[2])
            return self.responder(sin([c for c in DATOS["productos"] if g == 0 or c["pkGrupo"] == g], "pkGrupo"))
        if len(p) == 5 and p[:3] == ["api", "test", "validar-acceso"]:
            if not self.autorizado():
                return self.responder({"resultado": 0, "descripcion": "USUARIO O CONTRASEÑA INCORRECTOS", "numeroError": 401})
            if p[3:] != [str(ACCESO["comercio"]), str(ACCESO["sucursal"])]:
                return self.responder({"resultado": 0, "descripcion": "COMERCIO O SUCURSAL NO REGISTRADOS", "numeroError": 404})
            return self.responder({"resultado": 1, "descripcion": "ACCESO CORRECTO", "numeroError": 0})
        self.responder({"error": "no existe"}, 404)

    def do_POST(self):
        cuerpo = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if self.path.split("?")[0].strip("/") != "api/ventas":
            return self.responder({"error": "no existe"}, 404)
        if not self.autorizado():
            return self.responder({"resultado": 0, "descripcion": "USUARIO O CONTRASEÑA INCORRECTOS", "numeroError": 401})
        try:
            venta = json.loads(cuerpo.decode("utf-8"))
            ok = isinstance(venta.get("ventaidEmisor"), int) and isinstance(venta.get("ventasProductoses"), list) \
                and venta.get("catEmisor", {}).get("pkEmisor") == ACCESO["comercio"]
        except (ValueError, AttributeError):
            ok = False
        if not ok:
            return self.responder({"resultado": 0, "descripcion": "EL CUERPO NO ES UNA VENTA DE ESTE COMERCIO", "numeroError": 400})
        VENTAS.append(venta)
        self.responder({"resultado": len(VENTAS), "descripcion": "VENTA REGISTRADA", "numeroError": 0})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8091), Portal).serve_forever()
