#!/usr/bin/env python3
"""Stand-in for the VoiceRSS text-to-speech server: answers GET /?key=...&hl=...&src=TEXT with the
speech that espeak-ng makes of TEXT (WAV audio), or an error body when src is empty. It listens on
127.0.0.1 only; the game reaches it through the proxy setting (http_proxy=http://127.0.0.1:PORT), so
the URL in the game's code stays as it is.

Usage: python3 stubs/voicerss/server.py [PORT]   (default 8765)
"""
import subprocess
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit


class VoiceHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        query = parse_qs(urlsplit(self.path).query)
        text = query.get("src", [""])[0].strip()
        if not text:
            self.answer(b"ERROR: The text is not specified!", "text/plain")
            return
        voice = query.get("hl", ["en-us"])[0]
        speech = subprocess.run(["espeak-ng", "--stdout", "-v", voice, text], capture_output=True, check=True).stdout
        self.answer(speech, "audio/wav")

    def answer(self, body, content_type):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    ThreadingHTTPServer(("127.0.0.1", port), VoiceHandler).serve_forever()
