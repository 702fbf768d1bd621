# Substituto do ERP da empresa (programas WebSpeed web00001..web00005 do Datasul EMS)
# que o TorroZa chama por HTTP: login, lembrete de senha, numeração dos pedidos enviados
# por FTP, situação dos pedidos e a versão mais nova do programa.
# Uso: python3 erp.py PORTA DADOS_JSON RAIZ_FTP
# DADOS_JSON é lido a cada requisição e regravado quando muda;
# os pedidos enviados são procurados em RAIZ_FTP/pedidos.
import json
import os
import sys
import threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PRIMEIRO_PEDIDO = 5001
trava = threading.Lock()


def le_dados():
    with open(ARQ_DADOS, encoding="utf-8") as f:
        return json.load(f)


def grava_dados(dados):
    tmp = ARQ_DADOS + ".tmp"
    with open(tmp, "w", encoding="utf-8") as f:
        json.dump(dados, f, ensure_ascii=False, indent=2)
        f.write("\n")
    os.replace(tmp, ARQ_DADOS)


def xml_linhas(raiz, linhas):
    """<raiz><raizRow><col>valor</col>...</raizRow>...</raiz> (formato do DataSet.ReadXml)."""
    r = ET.Element(raiz)
    for linha in linhas:
        row = ET.SubElement(r, raiz + "Row")
        for col, valor in linha:
            ET.SubElement(row, col).text = "" if valor is None else str(valor)
    return ET.tostring(r, encoding="utf-8", xml_declaration=True)


def texto(row, tag):
    e = row.find(tag)
    return (e.text or "").strip() if e is not None else ""


def web00001(q, dados):
    login, senha = q.get("login", ""), q.get("senha", "")
    rep = next((r for r in dados["representantes"] if r["login"] == login), None)
    if rep is None:
        linha = [("desc_erro", "Usuário não cadastrado"), ("cod_erro", 0), ("email", "")]
    elif rep["senha"] != senha:
        linha = [("desc_erro", "Senha inválida"), ("cod_erro", 0), ("email", "")]
    else:
        linha = [("desc_erro", "OK"), ("cod_erro", rep["cod_repres"]), ("email", rep["email"])]
    return xml_linhas("login", [linha])


def web00002(q, dados):
    repres, senha = q.get("repres", ""), q.get("senha", "")
    rep = next((r for r in dados["representantes"] if str(r["cod_repres"]) == repres), None)
    if rep is None:
        linha = [("desc_erro", "Representante não cadastrado"), ("email", "")]
    elif rep["senha"] != senha:
        linha = [("desc_erro", "Senha não confere com a cadastrada"), ("email", "")]
    else:
        linha = [("desc_erro", "OK"), ("email", rep["email"])]
    return xml_linhas("senha", [linha])


def web00003(corpo, dados):
    """Numera os pedidos enviados ao FTP: linhas cod_repres, id -> linhas id, num_pedido."""
    pedidos = dados.setdefault("pedidos", [])
    linhas, mudou = [], False
    for row in ET.fromstring(corpo):
        cod, ident = texto(row, "cod_repres"), texto(row, "id")
        if not (cod.isdigit() and ident.isdigit()):
            continue
        arq = os.path.join(FTP_ROOT, "pedidos", cod + "pedido" + ident + ".xml")
        if not os.path.isfile(arq):
            continue
        ped = next((p for p in pedidos
                    if p["cod_repres"] == int(cod) and p["id"] == int(ident)), None)
        if ped is None:
            num = max([p["num_pedido"] for p in pedidos] + [PRIMEIRO_PEDIDO - 1]) + 1
            ped = {"cod_repres": int(cod), "id": int(ident), "num_pedido": num, "sit_ped": 1}
            pedidos.append(ped)
            mudou = True
        linhas.append([("id", ped["id"]), ("num_pedido", ped["num_pedido"])])
    if mudou:
        grava_dados(dados)
    return xml_linhas("pedidos", linhas)


def web00004(corpo, dados):
    """Situação: linhas num_pedido -> linhas id, sit_ped dos números que conhece."""
    linhas = []
    for row in ET.fromstring(corpo):
        num = texto(row, "num_pedido")
        ped = next((p for p in dados.get("pedidos", []) if str(p["num_pedido"]) == num), None)
        if ped is not None:
            linhas.append([("id", ped["id"]), ("sit_ped", ped["sit_ped"])])
    return xml_linhas("pedidos", linhas)


class Tratador(BaseHTTPRequestHandler):
    # HTTP/1.1 para os POSTs receberem o "100 Continue"; toda resposta fecha a conexão e
    # vai sem Content-Length: no Mono uma resposta que o programa nunca fecha (lembrarSenha)
    # libera a conexão depois de lida (com Content-Length ela fica presa e, depois de duas,
    # as requisições seguintes esgotam o tempo).
    protocol_version = "HTTP/1.1"

    def responde(self, codigo, corpo, tipo):
        self.send_response(codigo)
        self.send_header("Content-Type", tipo)
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(corpo)
        self.close_connection = True

    def nao_achado(self):
        self.responde(404, b"Not Found", "text/plain; charset=utf-8")

    def atende(self, metodo):
        partes = urlsplit(self.path)
        programa = partes.path.strip("/")
        q = {k: v[0] for k, v in parse_qs(partes.query, keep_blank_values=True).items()}
        corpo = b""
        if metodo == "POST":
            corpo = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        with trava:
            dados = le_dados()
            try:
                if metodo == "GET" and programa == "web00001" and q.get("funcao") == "login":
                    resposta = web00001(q, dados)
                elif metodo == "GET" and programa == "web00002":
                    resposta = web00002(q, dados)
                elif metodo == "POST" and programa == "web00003":
                    resposta = web00003(corpo, dados)
                elif metodo == "POST" and programa == "web00004":
                    resposta = web00004(corpo, dados)
                elif metodo == "GET" and programa == "web00005" and q.get("tipo") == "checar":
                    return self.responde(200, str(dados["versao"]).encode("utf-8"),
                                         "text/plain; charset=utf-8")
                else:
                    return self.nao_achado()
            except ET.ParseError:
                return self.responde(400, b"XML invalido", "text/plain; charset=utf-8")
        self.responde(200, resposta, "text/xml; charset=utf-8")

    def do_GET(self):
        self.atende("GET")

    def do_POST(self):
        self.atende("POST")

    def log_message(self, formato, *args):
        pass


if __name__ == "__main__":
    if len(sys.argv) != 4:
        sys.exit("uso: python3 erp.py PORTA DADOS_JSON RAIZ_FTP")
    ARQ_DADOS, FTP_ROOT = sys.argv[2], sys.argv[3]
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Tratador).serve_forever()
