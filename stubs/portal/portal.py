#!/usr/bin/env python3
"""Stand-in for the WelteVan web portal (the UrlPortal setting), which can't be had here.

It answers only what the program calls: GetSoftwareUser and PutSoftwareUser (kept in
software.json beside this file), the panel page behind /net/Login (a sign-in service is not
rebuilt: it shows the panel to the user named) and a plain page for any other path. It listens
on 127.0.0.1 at the port that src/App.config's UrlPortal names.
"""
import html
import json
import os
import re
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

AQUI = os.path.dirname(os.path.abspath(__file__))
DATOS = os.path.join(AQUI, "software.json")
CONFIG = open(os.path.join(AQUI, "..", "..", "src", "App.config"), encoding="utf-8").read()
URL = re.search(r'name="UrlPortal"[^>]*>\s*<value>([^<]+)</value>', CONFIG).group(1).rstrip("/")
PUERTO = urlparse(URL).port


def leer():
    try:
        with open(DATOS, encoding="utf-8") as f:
            return json.load(f)
    except (OSError, ValueError):
        return {}


def enlace(texto, **atributos):
    attrs = " ".join('%s="%s"' % (k.rstrip("_"), html.escape(v)) for k, v in atributos.items())
    return "<p><a %s>%s</a></p>" % (attrs, html.escape(texto))


def panel(usuario):
    botones = [enlace(nombre, rel="btn" + nombre, url=URL + "/" + carpeta + "/inicio") for nombre, carpeta in
               (("web", "web"), ("email", "webmail"), ("editor", "editor"), ("documento", "documento"),
                ("agenda", "agenda"), ("tickets", "tickets"))]
    botones += [enlace("Importar comunidades", rel="btnimportar", **{"import": "comunidades"}),
                enlace("Importar proveedores", rel="btnimportar", **{"import": "proveedores"}),
                enlace("Gestión comunidad 12", rel="btngestion", idcom="12"),
                enlace("Exportar", rel="btnexportar")]
    return "<h1>Panel de %s</h1>%s" % (html.escape(usuario), "".join(botones))


def pagina(ruta):
    cuerpo = "<h1>Página %s</h1>" % html.escape(ruta)
    cuerpo += enlace("Volver a WelteVan", rel="btnweltevan", url=URL + "/net/panel")
    if ruta.startswith("/webmail/"):
        cuerpo += enlace("Mensaje original", href="/webmail/bandeja/Raw/1", target="_blank")
        cuerpo += enlace("Otra página del correo", href="/webmail/bandeja/2", target="_blank")
        cuerpo += enlace("Enlace externo", href="http://externo.example/", target="_blank")
        cuerpo += enlace("Enlace FTP", href="ftp://externo.example/", target="_blank")
        cuerpo += enlace("Descargar adjunto", href="/descargas/adjunto.txt", download="adjunto.txt")
    return cuerpo


class Portal(BaseHTTPRequestHandler):
    def responder(self, cuerpo, tipo="text/html; charset=utf-8"):
        datos = cuerpo.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", tipo)
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def do_GET(self):
        url = urlparse(self.path)
        if url.path == "/net/Login":
            self.responder(panel(parse_qs(url.query).get("user", [""])[0]))
        elif url.path.startswith("/descargas/"):
            self.responder("Adjunto de prueba\n", "application/octet-stream")
        else:
            self.responder("<html><body>%s</body></html>" % pagina(url.path))

    def do_POST(self):
        largo = int(self.headers.get("Content-Length") or 0)
        campos = {k: v[0] for k, v in parse_qs(self.rfile.read(largo).decode("utf-8")).items()}
        guardado = leer()
        usuario = campos.get("userId", "")
        ruta = urlparse(self.path).path
        if ruta == "/net/ImportData/GetSoftwareUser":
            actual = guardado.get(usuario, {})
            self.responder(json.dumps({"respuesta": "Ok", "error": "", "software": actual.get("software", ""),
                                       "ruta": actual.get("ruta", "")}), "application/json")
        elif ruta == "/net/ImportData/PutSoftwareUser":
            guardado[usuario] = {"software": campos.get("software", ""), "ruta": campos.get("ruta", "")}
            with open(DATOS, "w", encoding="utf-8") as f:
                json.dump(guardado, f)
            self.responder(json.dumps({"respuesta": "Ok", "error": ""}), "application/json")
        else:
            self.send_error(404)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PUERTO), Portal).serve_forever()
