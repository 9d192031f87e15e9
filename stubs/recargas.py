# Stand-in for the top-up and bill-payment provider (parametros_recargas.url), answering in the XML
# that modelos/WebServicesRecargas reads. Device credentials are checked against DISPOSITIVO (the
# seed row of schema.sql); a MENSAJE in identifyMe/getSaldo/getListaProducto means a refusal.
#   getSaldo.do         <RESPONSE><SALDO>1000.00</SALDO></RESPONSE>
#   getListaProducto.do <RESPONSE><PRODUCTOS><PRODUCTO><ID_SERVICIO/><SERVICIO/><ID_PRODUCTO/><NOMBRE/>
#                       <MONTO/><TIPO>RECARGA|SERVICIO</TIPO></PRODUCTO>...</PRODUCTOS></RESPONSE> (MONTO 0: any amount)
#   abonar.do           CODIGO 1 + ID_TX, NUM_AUTORIZACION, COMISION; phone/reference ending 0000 -> 2 refused;
#                       ending 3333 -> 3 processing (then confirmaTransaccion.do -> 6 + NUM_AUTORIZACION);
#                       no balance -> 4. Unknown transaction on confirmaTransaccion.do -> 8.
#   images              /sistema/images/gestopago/servicios/{id}.png, /referencias/{id}.jpg (known services only)
# Usage: python3 recargas.py [puerto]   (default 8092, listens on 127.0.0.1 only)
import base64, struct, sys, threading, zlib
from decimal import Decimal
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs
from xml.sax.saxutils import escape

DISPOSITIVO = {"codigoDispositivo": "DISP01", "password": "pass01", "idDistribuidor": "1", "numeroSerie": "SERIE01"}
PRODUCTOS = [  # (id_servicio, servicio, id_producto, nombre, monto, tipo)
    (1, "TELCEL", 101, "TELCEL $20", "20.00", "RECARGA"),
    (1, "TELCEL", 102, "TELCEL $50", "50.00", "RECARGA"),
    (2, "MOVISTAR", 201, "MOVISTAR $30", "30.00", "RECARGA"),
    (3, "CFE", 301, "PAGO DE LUZ CFE", "0.00", "SERVICIO"),
]
JPG = base64.b64decode("/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/2wBDARESEhgVGC8aGi9jQjhCY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2P/wAARCAAIAAgDASIAAhEBAxEB/8QAFQABAQAAAAAAAAAAAAAAAAAAAAX/xAAUEAEAAAAAAAAAAAAAAAAAAAAA/8QAFAEBAAAAAAAAAAAAAAAAAAAABf/EABQRAQAAAAAAAAAAAAAAAAAAAAD/2gAMAwEAAhEDEQA/AJAB0Q//2Q==")
estado = {"saldo": Decimal("1000.00"), "tx": 0, "hechas": {}}
candado = threading.Lock()


def png(rgb, lado=16):
    def trozo(tipo, datos):
        return struct.pack(">I", len(datos)) + tipo + datos + struct.pack(">I", zlib.crc32(tipo + datos))
    filas = b"".join(b"\0" + bytes(rgb) * lado for _ in range(lado))
    return b"\x89PNG\r\n\x1a\n" + trozo(b"IHDR", struct.pack(">IIBBBBB", lado, lado, 8, 2, 0, 0, 0)) \
        + trozo(b"IDAT", zlib.compress(filas)) + trozo(b"IEND", b"")


def mensaje(codigo, texto, extra=""):
    return "<MENSAJE><CODIGO>%d</CODIGO><TEXTO>%s</TEXTO></MENSAJE>%s" % (codigo, escape(texto), extra)


class Proveedor(BaseHTTPRequestHandler):
    def responder(self, cuerpo, tipo="text/xml; charset=utf-8", estado_http=200):
        datos = cuerpo if isinstance(cuerpo, bytes) else ('<?xml version="1.0" encoding="UTF-8"?><RESPONSE>%s</RESPONSE>' % cuerpo).encode("utf-8")
        self.send_response(estado_http)
        self.send_header("Content-Type", tipo)
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def do_GET(self):
        ruta, _, consulta = self.path.partition("?")
        partes = ruta.strip("/").split("/")
        servicios = {str(p[0]) for p in PRODUCTOS}
        if partes[:3] == ["sistema", "images", "gestopago"] and len(partes) == 5:
            nombre, _, ext = partes[4].partition(".")
            if nombre in servicios and (partes[3], ext) == ("servicios", "png"):
                return self.responder(png((40 * int(nombre) % 256, 120, 200)), "image/png")
            if nombre in servicios and (partes[3], ext) == ("referencias", "jpg"):
                return self.responder(JPG, "image/jpeg")
            return self.responder(b"no existe", "text/plain", 404)
        self.servicio(ruta, consulta)

    def do_POST(self):
        cuerpo = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        self.servicio(self.path.partition("?")[0], cuerpo)

    def servicio(self, ruta, consulta):
        f = {k: v[0] for k, v in parse_qs(consulta, keep_blank_values=True).items()}
        accion = ruta.strip("/").split("/")[-1] if ruta.startswith("/sistema/service/") else ""
        if accion not in ("identifyMe.do", "getSaldo.do", "getListaProducto.do", "abonar.do", "confirmaTransaccion.do"):
            return self.responder(b"no existe", "text/plain", 404)
        if any(f.get(k) != v for k, v in DISPOSITIVO.items()):
            return self.responder(mensaje(10, "DISPOSITIVO NO AUTORIZADO, REVISE SUS PARAMETROS"))
        if accion == "identifyMe.do":
            return self.responder("")
        if accion == "getSaldo.do":
            return self.responder("<SALDO>%s</SALDO>" % estado["saldo"])
        if accion == "getListaProducto.do":
            return self.responder("<PRODUCTOS>%s</PRODUCTOS>" % "".join(
                "<PRODUCTO><ID_SERVICIO>%d</ID_SERVICIO><SERVICIO>%s</SERVICIO><ID_PRODUCTO>%d</ID_PRODUCTO>"
                "<NOMBRE>%s</NOMBRE><MONTO>%s</MONTO><TIPO>%s</TIPO></PRODUCTO>" % p for p in PRODUCTOS))
        producto = next((p for p in PRODUCTOS if str(p[0]) == f.get("idServicio") and str(p[2]) == f.get("idProducto")), None)
        destino = f.get("telefono") or f.get("referencia") or ""
        if producto is None or not destino:
            return self.responder(mensaje(5, "PRODUCTO O DATOS DE LA OPERACION NO VALIDOS"))
        clave = (producto[2], destino)
        with candado:
            if accion == "confirmaTransaccion.do":
                tx = estado["hechas"].get(clave)
                if tx is None:
                    return self.responder(mensaje(8, "TRANSACCION NO ENCONTRADA"))
                return self.responder(mensaje(6, "TRANSACCION CONFIRMADA", "<NUM_AUTORIZACION>%d</NUM_AUTORIZACION>" % (900000 + tx)))
            if destino.endswith("0000"):
                return self.responder(mensaje(2, "NUMERO O REFERENCIA NO VALIDOS"))
            try:
                monto = Decimal(producto[4]) if producto[5] == "RECARGA" else Decimal(f.get("montoPago", "")).quantize(Decimal("0.01"))
            except ArithmeticError:
                return self.responder(mensaje(5, "MONTO NO VALIDO"))
            if monto <= 0 or monto > estado["saldo"]:
                return self.responder(mensaje(4, "SALDO INSUFICIENTE"))
            estado["saldo"] -= monto
            estado["tx"] += 1
            estado["hechas"][clave] = estado["tx"]
            if destino.endswith("3333"):
                return self.responder(mensaje(3, "TRANSACCION EN PROCESO"))
            self.responder(mensaje(1, "TRANSACCION EXITOSA", "<ID_TX>%d</ID_TX><NUM_AUTORIZACION>%d</NUM_AUTORIZACION><COMISION>%s</COMISION>"
                                   % (estado["tx"], 900000 + estado["tx"], "0.00" if producto[5] == "RECARGA" else "7.00")))

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8092), Proveedor).serve_forever()
