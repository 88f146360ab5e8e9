#!/usr/bin/env python3
"""Stand-in for RoadRush's high-score server, on 127.0.0.1 at the port given: keeps the scores posted to
/games/silverlightgamesubmit89382.php?game=&name=&score= in memory, and answers
/games/silverlightgamesget79865.php?game= with the ten best of that game, highest first. The game reaches it
through the setting http_proxy=http://127.0.0.1:PORT, so a request target may be a whole URL."""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

scores = {}  # game -> [(score, name)] in the order posted


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.rfile.read(int(self.headers.get("Content-Length", 0)))
        target = urlsplit(self.path)
        query = {key: values[0] for key, values in parse_qs(target.query).items()}
        game = query.get("game", "")
        if target.path == "/games/silverlightgamesubmit89382.php":
            try:
                entry = (int(query["score"]), query["name"])
            except (KeyError, ValueError):
                return self.send_error(400, "a name and a whole score are needed")
            scores.setdefault(game, []).append(entry)
            self.answer("ok")
        elif target.path == "/games/silverlightgamesget79865.php":
            best = sorted(scores.get(game, []), key=lambda entry: -entry[0])[:10]
            # One element a line: the game's reader expects white space between them.
            lines = ["<scores>"]
            for score, name in best:
                lines += ["<entry>", "<name>%s</name>" % escape(name), "<score>%d</score>" % score, "</entry>"]
            self.answer("\n".join(lines + ["</scores>"]))
        else:
            self.send_error(404)

    # The game posts its passcode, which is not checked, with the method written "post".
    do_POST = do_post = do_GET

    def answer(self, text):
        body = text.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
