#!/usr/bin/env python3
# 替代品：下载服务器（LanServer、BackupServer）与统计服务器（StatServer）。只用标准库。
# 按文件名提供 stubs/www 中的文件（/NAME 与 /manager/NAME 都可），没有的文件答 404；
# /alrelor_ip/servlet/IPCount?IP=...&KEY=... 在 KEY 为当天 yyyyMMdd 加 "alrelor" 时为该 IP 计一次并答出次数，否则拒绝。
# 用法：server.py [端口]，只监听 127.0.0.1；每个请求都打印出来。
import datetime, http.server, os, sys, urllib.parse

WWW = os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")
counts = {}


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path == "/alrelor_ip/servlet/IPCount":
            query = urllib.parse.parse_qs(url.query)
            ip = query.get("IP", [""])[0]
            if query.get("KEY", [""])[0] != datetime.date.today().strftime("%Y%m%d") + "alrelor":
                return self.answer(403, b"KEY refused")
            counts[ip] = counts.get(ip, 0) + 1
            return self.answer(200, str(counts[ip]).encode())
        name = os.path.join(WWW, os.path.basename(url.path))
        if not os.path.isfile(name):
            return self.answer(404, b"not found")
        with open(name, "rb") as f:
            self.answer(200, f.read())

    def answer(self, code, body):
        self.send_response(code)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8888
http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
