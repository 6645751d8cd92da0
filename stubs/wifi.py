#!/usr/bin/env python3
"""Stands in for the instrument's serial WiFi module (config GS2100Serial, COM3), driven with AT
commands by WiFiCommunication (PC tool) and GWiFiCommunication (aerosol generator). Its serial line
is stdin/stdout (run under socat, see stubs/wifi-line.sh). From its own state -- the access points it
"sees", its MAC, association, DHCP or fixed address, open connections -- it answers:
  AT, ATE0/ATE1, ATB=<baud>, AT+WD, AT+WWPA=<pass>, AT+WM=<mode>, AT+NDHCP=<0|1>, AT+NSET=<ip,mask,gw>,
  AT+WA=<ssid>, AT+WS, AT+NMAC=?, AT+NCTCP=<host,port>, AT+NCUDP=<host,port>, AT+NCLOSE=<cid>,
  AT+NCLOSEALL, AT+BDATA=<0|1>, AT+NSTAT=?
Replies are the echo of the command line, then CR LF, the reply lines each ended by CR LF, and OK,
ERROR or "ERROR: <reason>" with CR LF. Its network is this machine's loopback: connections go to
127.0.0.1 (or localhost) only. Data: "ESC Z <cid> dddd <bytes>" and "ESC S <cid> <bytes> ESC E" from the
device go to that connection; what a connection sends comes back to the device one line per frame,
"ESC Z <cid> dddd <line> CR LF" (bulk mode, AT+BDATA=1) or "ESC S <cid> <line> CR LF ESC E";
a closed connection is reported as "DISCONNECT <cid>". ESC C cancels a partial frame.
Each access point is NAME[/PASSPHRASE[/CHANNEL]] (no ":" or ",": socat reads those); one with a
passphrase accepts only that one (AT+WWPA). Events go to stderr.
"""
import argparse
import os
import select
import socket
import sys
import time

ESC = 0x1B
LOOPBACK = ("127.0.0.1", "localhost")


def log(text):
    print("%s wifi: %s" % (time.strftime("%H:%M:%S"), text), file=sys.stderr, flush=True)


class Module:
    def __init__(self, args):
        self.aps = []
        for n, spec in enumerate(args.ap):
            name, _, rest = spec.partition("/")
            passphrase, _, channel = rest.partition("/")
            bssid = "%s:%02x" % (args.bssid_prefix, n + 1)
            self.aps.append({"ssid": name, "pass": passphrase, "channel": int(channel or 1 + 5 * (n % 3)),
                             "bssid": bssid, "rssi": -40 - 7 * n})
        self.mac = args.mac
        self.dhcp_net = args.dhcp_net           # the address a DHCP server of an AP hands out
        self.echo = True
        self.baud = 9600
        self.passphrase = ""
        self.mode = 0
        self.dhcp = True
        self.fixed = None                       # (ip, mask, gateway) from AT+NSET
        self.associated = None                  # the AP, once AT+WA succeeded
        self.address = None                     # (ip, mask, gateway) while associated
        self.bulk = False
        self.conns = {}                         # cid char -> socket
        self.partial = {}                       # cid -> bytes of a line not ended yet
        self.inbuf = b""
        self.line = b""

    # --- serial side -------------------------------------------------------------------------
    def out(self, data):
        os.write(1, data)

    def reply(self, cmd, lines=(), result="OK"):
        text = (cmd + "\r\n" if self.echo else "") + "\r\n" + "".join(l + "\r\n" for l in lines) + result + "\r\n"
        self.out(text.encode("latin-1"))

    def feed(self, data):
        """Parses bytes from the device: escape sequences carry data, other bytes make AT lines."""
        self.inbuf += data
        while self.inbuf:
            b = self.inbuf[0]
            if b == ESC:
                if len(self.inbuf) < 2:
                    return
                kind = self.inbuf[1]
                if kind == ord("Z"):
                    if len(self.inbuf) < 7:
                        return
                    cid = chr(self.inbuf[2])
                    try:
                        length = int(self.inbuf[3:7].decode("ascii"))
                    except ValueError:
                        self.inbuf = self.inbuf[2:]
                        continue
                    if len(self.inbuf) < 7 + length:
                        return
                    self.send_to(cid, self.inbuf[7:7 + length])
                    self.inbuf = self.inbuf[7 + length:]
                elif kind == ord("S"):
                    end = self.inbuf.find(bytes([ESC, ord("E")]), 3)
                    if len(self.inbuf) < 3 or end < 0:
                        return
                    self.send_to(chr(self.inbuf[2]), self.inbuf[3:end])
                    self.inbuf = self.inbuf[end + 2:]
                else:                               # ESC C (cancel) and anything unknown
                    self.inbuf = self.inbuf[2:]
                    self.line = b""
                continue
            self.inbuf = self.inbuf[1:]
            if b in (0x0D, 0x0A):
                if self.line:
                    self.command(self.line.decode("latin-1"))
                self.line = b""
            else:
                self.line += bytes([b])

    # --- AT commands -------------------------------------------------------------------------
    def command(self, cmd):
        log("< " + cmd)
        name, _, arg = cmd.partition("=")
        up = name.upper()
        handler = {
            "AT": lambda: self.reply(cmd), "ATE0": lambda: self.set_echo(cmd, False),
            "ATE1": lambda: self.set_echo(cmd, True), "ATB": self.at_b, "AT+WD": self.at_wd,
            "AT+WWPA": self.at_wwpa, "AT+WM": self.at_wm, "AT+NDHCP": self.at_ndhcp,
            "AT+NSET": self.at_nset, "AT+WA": self.at_wa, "AT+WS": self.at_ws, "AT+NMAC": self.at_nmac,
            "AT+NCTCP": lambda c, a: self.at_connect(c, a, socket.SOCK_STREAM),
            "AT+NCUDP": lambda c, a: self.at_connect(c, a, socket.SOCK_DGRAM),
            "AT+NCLOSE": self.at_nclose, "AT+NCLOSEALL": self.at_ncloseall, "AT+BDATA": self.at_bdata,
            "AT+NSTAT": self.at_nstat,
        }.get(up)
        if handler is None:
            self.reply(cmd, result="ERROR: INVALID INPUT")
        elif up in ("AT", "ATE0", "ATE1"):
            handler()
        else:
            handler(cmd, arg)

    def set_echo(self, cmd, on):
        self.echo = on
        self.reply(cmd)

    def at_b(self, cmd, arg):
        if not arg.isdigit():
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.reply(cmd)
        self.baud = int(arg)                    # a pty has no line speed; kept as state

    def at_wd(self, cmd, arg):
        self.close_all()
        if self.associated:
            log("left %s" % self.associated["ssid"])
        self.associated = self.address = None
        self.reply(cmd)

    def at_wwpa(self, cmd, arg):
        if not 8 <= len(arg) <= 63:
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.passphrase = arg
        self.reply(cmd)

    def at_wm(self, cmd, arg):
        if arg not in ("0", "1", "2"):
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.mode = int(arg)
        self.reply(cmd)

    def at_ndhcp(self, cmd, arg):
        if arg not in ("0", "1"):
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.dhcp = arg == "1"
        self.reply(cmd)

    def at_nset(self, cmd, arg):
        parts = arg.split(",")
        if len(parts) != 3 or not all(valid_ip(p) for p in parts):
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.fixed = tuple(parts)
        self.reply(cmd)

    def at_wa(self, cmd, arg):
        ap = next((a for a in self.aps if a["ssid"] == arg), None)
        if ap is None or self.mode != 0:
            return self.reply(cmd, result="ERROR")
        if ap["pass"] and ap["pass"] != self.passphrase:
            log("%s: wrong passphrase" % arg)
            return self.reply(cmd, result="ERROR")
        if self.dhcp:
            net = self.dhcp_net.rsplit(".", 1)[0]
            self.address = (self.dhcp_net, "255.255.255.0", net + ".1")
        elif self.fixed:
            self.address = self.fixed
        else:
            return self.reply(cmd, result="ERROR: IP CONFIG FAIL")
        self.associated = ap
        log("joined %s as %s" % (ap["ssid"], self.address[0]))
        self.reply(cmd, ["    IP              SubNet         Gateway   ",
                         " %s: %s: %s" % self.address])

    def at_ws(self, cmd, arg):
        rows = [" %s, %-32s, %02d,  INFRA , %d , %s" % (a["bssid"], a["ssid"], a["channel"], a["rssi"],
                                                       "WPA2-PERSONAL" if a["pass"] else "NONE")
                for a in self.aps]
        self.reply(cmd, ["    BSSID              SSID                     Channel  Type  RSSI Security"]
                   + rows + ["No.Of AP Found:%d" % len(self.aps)])

    def at_nmac(self, cmd, arg):
        if arg == "?":
            return self.reply(cmd, [self.mac])
        if len(arg.split(":")) != 6:
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.mac = arg.lower()
        self.reply(cmd)

    def at_connect(self, cmd, arg, kind):
        host, _, port = arg.partition(",")
        if not self.associated:
            return self.reply(cmd, result="ERROR: NOT ASSOCIATED")
        if host not in LOOPBACK or not port.isdigit():
            log("cannot reach %s" % arg)
            return self.reply(cmd, result="ERROR")
        cid = next((c for c in "0123456789abcdef" if c not in self.conns), None)
        s = socket.socket(socket.AF_INET, kind)
        try:
            s.settimeout(5)
            s.connect(("127.0.0.1", int(port)))
            s.setblocking(False)
        except OSError as e:
            log("connect %s: %s" % (arg, e))
            s.close()
            return self.reply(cmd, result="ERROR")
        self.conns[cid] = s
        self.partial[cid] = b""
        log("connection %s to %s" % (cid, arg))
        self.reply(cmd, ["CONNECT " + cid])

    def at_nclose(self, cmd, arg):
        if arg not in self.conns:
            return self.reply(cmd, result="ERROR: INVALID CID")
        self.close(arg, report=False)
        self.reply(cmd)

    def at_ncloseall(self, cmd, arg):
        self.close_all()
        self.reply(cmd)

    def at_bdata(self, cmd, arg):
        if arg not in ("0", "1"):
            return self.reply(cmd, result="ERROR: INVALID INPUT")
        self.bulk = arg == "1"
        self.reply(cmd)

    def at_nstat(self, cmd, arg):
        ip, mask, gw = self.address or ("0.0.0.0",) * 3
        self.reply(cmd, ["MAC=%s" % self.mac, "WSTATE=%s" % ("CONNECTED" if self.associated else "NOT CONNECTED"),
                         "SSID=%s" % (self.associated["ssid"] if self.associated else ""),
                         "IP addr=%s   SubNet=%s  Gateway=%s" % (ip, mask, gw)])

    # --- connections -------------------------------------------------------------------------
    def send_to(self, cid, data):
        s = self.conns.get(cid)
        if s is None:
            log("data for unknown connection %r dropped" % cid)
            return
        try:
            s.setblocking(True)
            s.sendall(data)
            s.setblocking(False)
        except OSError:
            self.close(cid, report=True)

    def from_conn(self, cid):
        s = self.conns[cid]
        try:
            data = s.recv(4096)
        except BlockingIOError:
            return
        except OSError:
            data = b""
        if not data:
            return self.close(cid, report=True)
        # One line per frame: the device ends a frame at its first CR.
        buf = self.partial[cid] + data.replace(b"\r\n", b"\n").replace(b"\r", b"\n")
        *lines, self.partial[cid] = buf.split(b"\n")
        for line in lines:
            if not line:
                continue
            payload = line + b"\r\n"
            if self.bulk:
                self.out(bytes([ESC]) + b"Z" + cid.encode() + b"%04d" % len(payload) + payload)
            else:
                self.out(bytes([ESC]) + b"S" + cid.encode() + payload + bytes([ESC]) + b"E")

    def close(self, cid, report):
        s = self.conns.pop(cid, None)
        self.partial.pop(cid, None)
        if s is not None:
            s.close()
            log("connection %s closed" % cid)
            if report:
                self.out(b"\r\nDISCONNECT %s\r\n" % cid.encode())

    def close_all(self):
        for cid in list(self.conns):
            self.close(cid, report=False)

    def run(self):
        while True:
            socks = list(self.conns.values())
            ready, _, _ = select.select([0] + socks, [], [])
            if 0 in ready:
                data = os.read(0, 4096)
                if not data:
                    return
                self.feed(data)
            for cid, s in list(self.conns.items()):
                if s in ready:
                    self.from_conn(cid)


def valid_ip(text):
    parts = text.split(".")
    return len(parts) == 4 and all(p.isdigit() and int(p) < 256 for p in parts)


def main():
    p = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    p.add_argument("--ap", action="append", metavar="NAME[/PASSPHRASE[/CHANNEL]]",
                   help="an access point the module sees (repeatable)")
    p.add_argument("--mac", default="00:1d:c9:4a:27:5e", help="the module's MAC")
    p.add_argument("--bssid-prefix", default="02:00:5e:10:00", help="first five bytes of the APs' BSSIDs")
    p.add_argument("--dhcp-net", default="192.168.50.23", help="the address DHCP gives it (x.y.z.1 is the gateway)")
    args = p.parse_args()
    args.ap = args.ap or ["MaskFitLab/fittest2024", "Office-Guest"]
    Module(args).run()


if __name__ == "__main__":
    main()
