#!/usr/bin/env python3
"""A stand-in for the chat service that FireMessenger posts to (the real one can't be had here).

POST /sendMessage with JSON {chat_id, text} keeps the message; GET /messages returns all kept
messages as a JSON list. Usage: chat.py PORT
"""
import json, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

messages = []

class Chat(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path.rstrip("/") != "/sendMessage":
            return self.reply(404, {"ok": False})
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        messages.append(json.loads(body or b"{}"))
        self.reply(200, {"ok": True})

    def do_GET(self):
        if self.path.rstrip("/") != "/messages":
            return self.reply(404, {"ok": False})
        self.reply(200, messages)

    def reply(self, code, value):
        data = json.dumps(value, ensure_ascii=False).encode()
        self.send_response(code)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass

ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Chat).serve_forever()
