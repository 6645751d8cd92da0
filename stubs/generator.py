#!/usr/bin/env python3
# Stands in for the aerosol generator that NebulizerTask drives over LAN (or WiFi, through the
# WiFi-module stand-in): a TCP server on 127.0.0.1 that takes the lines ON and OFF, keeps the
# generator's on/off state, and prints each change with the time (and writes it to --state FILE).
import argparse
import socketserver
import sys
import time

state = {"on": False, "commands": 0}


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        for raw in self.rfile:
            line = raw.decode("ascii", "replace").strip()
            if not line:
                continue
            state["commands"] += 1
            if line == "ON":
                state["on"] = True
            elif line == "OFF":
                state["on"] = False
            print("%s %s -> %s" % (time.strftime("%H:%M:%S"), line, "on" if state["on"] else "off"), flush=True)
            if args.state:
                with open(args.state, "w") as f:
                    f.write("%s %d\n" % ("ON" if state["on"] else "OFF", state["commands"]))


parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=5001)
parser.add_argument("--state")
args = parser.parse_args()
socketserver.ThreadingTCPServer.allow_reuse_address = True
with socketserver.ThreadingTCPServer(("127.0.0.1", args.port), Handler) as server:
    print("generator stand-in on 127.0.0.1:%d" % args.port, file=sys.stderr, flush=True)
    server.serve_forever()
