#!/usr/bin/env python3
"""Stands in for the instrument's serial WiFi module (config GS2100Serial, COM3). It is written from
the program's own calls -- what WiFiCommunication (PC tool), GWiFiCommunication (aerosol generator)
and PCToolSetup send and what they read back -- and answers only those. Its serial line is
stdin/stdout (run under socat, see stubs/wifi-line.sh).

Every command is echoed, then comes an empty line, the reply lines and OK or ERROR, each ended by
CR LF: the program reads a reply up to CR LF OK CR LF (or ERROR) and counts its lines from the echo.
  AT, ATB=<baud>                  OK (a pty has no line speed)
  AT+WD                           OK; leaves the access point, closes the connections, ends data mode
  AT+WWPA=<passphrase>            OK; kept for AT+WA
  AT+WM=0, AT+NDHCP=<0|1>, AT+NSET=<ip,mask,gateway>   OK
  AT+WA=<ssid>                    OK when an access point of that name takes the passphrase
  AT+WS                           an empty line (the program skips three lines), then one line per
                                  access point, " <bssid>, <ssid>", as the program picks them out
  AT+NMAC=?                       the MAC, locally administered, on the third line
  AT+NCTCP=<host>,<port>          once joined: "CONNECT <cid>", a TCP connection to 127.0.0.1
  AT+BDATA=1                      OK; data mode, in which connections pass data to the device
Data from the device, "ESC Z <cid> dddd <bytes>" (PC tool) or "ESC S <cid> <bytes> ESC E"
(generator), goes to that connection; ESC C drops a partial command. Each line a connection sends
comes to the device as "ESC Z <cid> dddd <line> CR LF", one line per frame; a connection closed from
the far end as "DISCONNECT <cid>". Access points: --ap NAME[/PASSPHRASE] (no ":" or ",": socat reads
those). Events go to stderr.
"""
import argparse
import os
import select
import socket
import sys
import time

ESC = 0x1B
MAC = "02:00:00:00:00:01"


def log(text):
    print("%s wifi: %s" % (time.strftime("%H:%M:%S"), text), file=sys.stderr, flush=True)


class Module:
    def __init__(self, aps):
        self.aps = [spec.partition("/")[::2] for spec in aps]   # (name, passphrase)
        self.passphrase = ""
        self.joined = False
        self.bulk = False
        self.conns = {}                         # cid char -> socket
        self.partial = {}                       # cid -> bytes of a line not ended yet
        self.inbuf = b""
        self.line = b""

    def out(self, data):
        os.write(1, data)

    def feed(self, data):
        """Escape sequences carry data to a connection; other bytes make command lines."""
        self.inbuf += data
        while self.inbuf:
            if self.inbuf[0] != ESC:
                b, self.inbuf = self.inbuf[0], self.inbuf[1:]
                if b not in (0x0D, 0x0A):
                    self.line += bytes([b])
                elif self.line:
                    self.command(self.line.decode("latin-1"))
                    self.line = b""
                continue
            kind = self.inbuf[1:2]
            if kind == b"Z":
                end = len(self.inbuf) >= 7 and 7 + int(self.inbuf[3:7])
                if not end or len(self.inbuf) < end:
                    return
                self.send_to(chr(self.inbuf[2]), self.inbuf[7:end])
            elif kind == b"S":
                end = self.inbuf.find(b"\x1bE", 3)
                if end < 0:
                    return
                self.send_to(chr(self.inbuf[2]), self.inbuf[3:end])
                end += 2
            elif kind:                          # ESC C
                end = 2
                self.line = b""
            else:
                return
            self.inbuf = self.inbuf[end:]

    def command(self, cmd):
        log("< " + cmd)
        name, _, arg = cmd.partition("=")
        handler = {
            "AT": lambda: [], "ATB": lambda: [] if arg.isdigit() else None, "AT+WD": self.leave,
            "AT+WWPA": lambda: self.set_passphrase(arg), "AT+WM": lambda: [] if arg == "0" else None,
            "AT+NDHCP": lambda: [] if arg in ("0", "1") else None,
            "AT+NSET": lambda: [] if len(arg.split(",")) == 3 else None, "AT+WA": lambda: self.join(arg),
            "AT+WS": lambda: [""] + [" 02:00:00:00:01:%02x, %s" % (n + 1, ap[0]) for n, ap in enumerate(self.aps)],
            "AT+NMAC": lambda: [MAC] if arg == "?" else None, "AT+NCTCP": lambda: self.connect(arg),
            "AT+BDATA": self.start_data if arg == "1" else lambda: None,
        }.get(name.upper(), lambda: None)
        lines = handler()
        self.out((cmd + "\r\n\r\n" + "".join(l + "\r\n" for l in lines or [])
                  + ("ERROR" if lines is None else "OK") + "\r\n").encode("latin-1"))

    def leave(self):
        for cid in list(self.conns):
            self.close(cid)
        self.joined = self.bulk = False
        return []

    def set_passphrase(self, passphrase):
        self.passphrase = passphrase
        return []

    def join(self, ssid):
        self.joined = any(name == ssid and passphrase in ("", self.passphrase) for name, passphrase in self.aps)
        log("%s %s" % ("joined" if self.joined else "cannot join", ssid))
        return [] if self.joined else None

    def connect(self, arg):
        host, _, port = arg.partition(",")
        if not self.joined or host not in ("127.0.0.1", "localhost") or not port.isdigit():
            log("cannot reach %s" % arg)
            return None
        cid = next(c for c in "0123456789abcdef" if c not in self.conns)
        try:
            s = socket.create_connection(("127.0.0.1", int(port)), timeout=5)
        except OSError as e:
            log("connect %s: %s" % (arg, e))
            return None
        self.conns[cid], self.partial[cid] = s, b""
        log("connection %s to %s" % (cid, arg))
        return ["CONNECT " + cid]

    def start_data(self):
        self.bulk = True
        return []

    def send_to(self, cid, data):
        try:
            self.conns[cid].sendall(data)
        except (KeyError, OSError):             # an unknown or closed connection: the data is lost
            log("data for connection %r dropped" % cid)

    def from_conn(self, cid):
        try:
            data = self.conns[cid].recv(4096)
        except OSError:
            data = b""
        if not data:
            self.close(cid)
            self.out(b"DISCONNECT %s\r\n" % cid.encode())
            return
        buf = self.partial[cid] + data.replace(b"\r\n", b"\n").replace(b"\r", b"\n")
        *lines, self.partial[cid] = buf.split(b"\n")
        for line in filter(None, lines):
            self.out(b"\x1bZ%s%04d%s\r\n" % (cid.encode(), len(line) + 2, line))

    def close(self, cid):
        self.conns.pop(cid).close()
        self.partial.pop(cid)
        log("connection %s closed" % cid)

    def run(self):
        while True:
            socks = list(self.conns.values()) if self.bulk else []
            ready, _, _ = select.select([0] + socks, [], [])
            if 0 in ready:
                data = os.read(0, 4096)
                if not data:
                    return
                self.feed(data)
            for cid, s in list(self.conns.items()):
                if s in ready:
                    self.from_conn(cid)


def main():
    p = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    p.add_argument("--ap", action="append", metavar="NAME[/PASSPHRASE]",
                   help="an access point the module sees (repeatable)")
    args = p.parse_args()
    Module(args.ap or ["MaskFitLab/fittest2024", "Office-Guest"]).run()


if __name__ == "__main__":
    main()
