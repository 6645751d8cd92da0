#!/usr/bin/env python3
"""Stands in for the PC tool, the program on another computer that drives the instrument's remote
link (PCToolTask). It is the far end of one medium:
  --serial PATH   opens the far end of the PC-tool serial line (the pty pair, e.g. run/COM2-pc);
  --listen PORT   listens on 127.0.0.1:PORT and takes the one connection the device makes as TCP
                  client to PCToolHost:PCToolPort, directly (LAN) or through the WiFi module (WiFi).
It sends command lines ended by CR (UTF-7 over TCP, UTF-8 over serial, as the device decodes them),
prints every reply line on stdout (what it sends goes to stderr as "> line"), and does the
database transfers: raw deflate, base64 chunks with SHA-1 checks both ways.

Commands come from the arguments, else from stdin, one per line. Besides device commands a line can be
  @sleep SECONDS              wait, printing what arrives
  @poll SECONDS REGEX CMD     send CMD once a second until a reply matches REGEX (no spaces; use \\s)
  @readdb PFX NAME OUT        read database NAME from storage PFX (SD or USB) into file OUT
  @writedb PFX NAME FILE      write FILE to the device as database NAME on storage PFX
  @raw HEX                    send raw bytes (e.g. 1b, the ESC that aborts a run; not over LAN)
"{m}" in a command is replaced by the last management number the device gave (AMACRO<m>, AREALTIME<m>).
--readdb NAME --out FILE and --writedb FILE --name NAME add the transfers after the commands.
Exit status 1 if a transfer fails, a poll times out or the link does not come up.

Examples:
  stubs/pctool.py --listen 5000 PINFO REMOTE1 'MACRO1,Normal,4,5,4,30' '@poll 300 ^AREPORT\\sF REPORT{m}'
  stubs/pctool.py --listen 5000 --readdb People.mfdb --out /tmp/People.mfdb
  stubs/pctool.py --serial run/COM2-pc REMOTE1 REMOTE0
"""
import argparse
import base64
import hashlib
import os
import queue
import re
import socket
import sys
import termios
import threading
import time
import tty
import zlib


class Link:
    """One medium: raw bytes out, reply lines in (a reader thread splits them at CR LF, LF or CR)."""

    def __init__(self, args):
        self.lines = queue.Queue()
        if args.serial:
            self.fd = os.open(args.serial, os.O_RDWR | os.O_NOCTTY)
            tty.setraw(self.fd)
            termios.tcflush(self.fd, termios.TCIOFLUSH)
            self.encoding = "utf-8"
            self.send_bytes = lambda b: os.write(self.fd, b)
            self.recv_bytes = lambda: os.read(self.fd, 4096)
        else:
            server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
            server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
            server.bind(("127.0.0.1", args.listen))
            server.listen(1)
            server.settimeout(args.accept_timeout)
            log("listening on 127.0.0.1:%d" % args.listen)
            try:
                self.sock, peer = server.accept()
            except socket.timeout:
                sys.exit("pctool: no connection within %g s" % args.accept_timeout)
            server.close()
            self.sock.settimeout(None)
            self.sock.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
            log("connected from %s:%d" % peer)
            time.sleep(args.settle)  # over WiFi the device takes data only once its AT+BDATA=1 is answered
            self.encoding = "utf-7"
            self.send_bytes = self.sock.sendall
            self.recv_bytes = lambda: self.sock.recv(4096)
        threading.Thread(target=self._read, daemon=True).start()

    def _read(self):
        pending = b""
        while True:
            try:
                data = self.recv_bytes()
            except OSError:
                data = b""
            if not data:
                self.lines.put(None)
                return
            pending += data
            while True:
                m = re.search(b"\r\n|\n|\r", pending)
                if not m or (m.group() == b"\r" and m.end() == len(pending)):
                    break  # a lone CR at the end may be the first half of CR LF
                self.lines.put(pending[:m.start()].decode("utf-8", "replace"))
                pending = pending[m.end():]

    def send(self, line):
        log("> " + line)
        self.send_bytes(line.encode(self.encoding) + b"\r")

    def get(self, timeout):
        """The next reply line, or None after timeout seconds (or when the link closed)."""
        try:
            line = self.lines.get(timeout=timeout)
        except queue.Empty:
            return None
        if line is None:
            self.lines.put(None)
            raise EOFError("link closed")
        return line


def log(text):
    print(text, file=sys.stderr, flush=True)


class Tool:
    def __init__(self, link, args):
        self.link, self.args, self.m = link, args, "0"

    def show(self, line):
        print(line, flush=True)
        found = re.match(r"A(?:MACRO|REALTIME)(\d+)$", line)
        if found:
            self.m = found.group(1)

    def collect(self, first_timeout, quiet):
        """Prints and returns the lines that arrive until quiet seconds pass without one."""
        got, wait = [], first_timeout
        while True:
            line = self.link.get(wait)
            if line is None:
                return got
            self.show(line)
            got.append(line)
            wait = quiet

    def command(self, line):
        self.link.send(line.replace("{m}", self.m))
        return self.collect(self.args.timeout, self.args.quiet)

    def exchange(self, line, count):
        """Sends a transfer line and returns its reply lines: count, or 1 when the first is not OK."""
        self.link.send(line)
        got = []
        while len(got) < count:
            reply = self.link.get(self.args.transfer_timeout)
            if reply is None:
                raise RuntimeError("no reply to " + line[:60])
            if self.args.verbose:
                log("< " + reply)
            got.append(reply)
            if len(got) == 1 and not reply.endswith("OK"):
                break
        return got

    def readdb(self, pfx, name, out):
        data, size = b"", self.args.read_chunk
        while True:
            reply = self.exchange("READDB%s;%s;%d;%d" % (pfx, name, len(data), len(data) + size), 2)
            if reply[0] != "READDBOK":
                raise RuntimeError("READDB %s;%s: %s" % (pfx, name, reply[0]))
            chunk64, sha64 = reply[1].split(";")
            chunk = base64.b64decode(chunk64)
            if hashlib.sha1(chunk).digest() != base64.b64decode(sha64):
                raise RuntimeError("READDB chunk at %d: SHA-1 mismatch" % len(data))
            data += chunk
            if len(chunk) < size:
                break
        reply = self.exchange("DONEREADDB%s;%s;%d" % (pfx, name, len(data)), 2)
        if reply != ["DONEREADDBOK", pfx + name]:
            raise RuntimeError("DONEREADDB: " + " | ".join(reply))
        plain = zlib.decompress(data, -15)
        with open(out, "wb") as f:
            f.write(plain)
        print("READDB %s %s: %d bytes (%d compressed) sha1 %s -> %s"
              % (pfx, name, len(plain), len(data), hashlib.sha1(plain).hexdigest(), out), flush=True)

    def writedb(self, pfx, name, path):
        with open(path, "rb") as f:
            plain = f.read()
        deflate = zlib.compressobj(9, zlib.DEFLATED, -15)
        data = deflate.compress(plain) + deflate.flush()
        start = 0
        while start < len(data):
            # The device reads a LAN line in at most two 1024-byte reads: keep each line under 1000 bytes.
            size = self.args.write_chunk
            while True:
                chunk = data[start:start + size]
                line = "WRITEDB%s;%s;%d;%s;%s" % (pfx, name, start, base64.b64encode(chunk).decode(),
                                                  base64.b64encode(hashlib.sha1(chunk).digest()).decode())
                if len(line.encode(self.link.encoding)) < 1000 or size <= 32:
                    break
                size -= 32
            reply = self.exchange(line, 2)
            if reply != ["WRITEDBOK", str(start)]:
                raise RuntimeError("WRITEDB at %d: %s" % (start, " | ".join(reply)))
            start += len(chunk)
        reply = self.exchange("DONEWRITEDB%s;%s;%d" % (pfx, name, len(data)), 2)
        if reply != ["DONEWRITEDBOK", pfx + name]:
            raise RuntimeError("DONEWRITEDB: " + " | ".join(reply))
        print("WRITEDB %s %s: %d bytes (%d compressed) sha1 %s"
              % (pfx, name, len(plain), len(data), hashlib.sha1(plain).hexdigest()), flush=True)

    def poll(self, seconds, pattern, cmd):
        end = time.time() + float(seconds)
        while time.time() < end:
            if any(re.search(pattern, line) for line in self.command(cmd)):
                return
            time.sleep(1)
        raise RuntimeError("poll: no reply matching %s to %s within %s s" % (pattern, cmd, seconds))

    def run(self, line):
        line = line.rstrip("\r\n")
        if not line.startswith("@"):
            self.command(line)
            return
        word, _, rest = line.partition(" ")
        if word == "@sleep":
            self.collect(float(rest), float(rest))
        elif word == "@poll":
            seconds, pattern, cmd = rest.split(" ", 2)
            self.poll(seconds, pattern, cmd)
        elif word == "@readdb":
            self.readdb(*rest.split(" ", 2))
        elif word == "@writedb":
            self.writedb(*rest.split(" ", 2))
        elif word == "@raw":
            log("> raw " + rest)
            self.link.send_bytes(bytes.fromhex(rest))
            self.collect(self.args.timeout, self.args.quiet)
        else:
            raise RuntimeError("unknown directive " + word)


def main():
    p = argparse.ArgumentParser(description=__doc__.split("\n")[0],
                                formatter_class=argparse.RawDescriptionHelpFormatter, epilog=__doc__)
    medium = p.add_mutually_exclusive_group(required=True)
    medium.add_argument("--serial", metavar="PATH", help="far end of the PC-tool serial pty")
    medium.add_argument("--listen", metavar="PORT", type=int, help="TCP port on 127.0.0.1 (LAN, WiFi)")
    p.add_argument("--accept-timeout", type=float, default=120, help="seconds to wait for the device")
    p.add_argument("--settle", type=float, default=1, help="seconds between accepting and sending")
    p.add_argument("--timeout", type=float, default=3, help="seconds to wait for a first reply line")
    p.add_argument("--quiet", type=float, default=0.5, help="a reply ends after this many silent seconds")
    p.add_argument("--transfer-timeout", type=float, default=20)
    p.add_argument("--hold", type=float, default=0, help="seconds to keep the link after the commands")
    p.add_argument("--storage", default="SD", help="SD or USB, for --readdb/--writedb")
    p.add_argument("--readdb", metavar="NAME")
    p.add_argument("--out", metavar="FILE")
    p.add_argument("--writedb", metavar="FILE")
    p.add_argument("--name", metavar="NAME")
    p.add_argument("--read-chunk", type=int, default=4096)
    p.add_argument("--write-chunk", type=int, default=512)
    p.add_argument("-v", "--verbose", action="store_true", help="log transfer replies on stderr")
    p.add_argument("commands", nargs="*")
    args = p.parse_args()

    script = list(args.commands)
    if args.readdb:
        script.append("@readdb %s %s %s" % (args.storage, args.readdb, args.out or args.readdb))
    if args.writedb:
        script.append("@writedb %s %s %s" % (args.storage, args.name or os.path.basename(args.writedb), args.writedb))
    tool = Tool(Link(args), args)
    try:
        for line in (script if script else sys.stdin):
            if line.strip():
                tool.run(line)
        tool.collect(args.hold, args.hold)
    except (RuntimeError, EOFError, ValueError, zlib.error) as e:
        log("pctool: %s" % e)
        return 1
    return 0


if __name__ == "__main__":
    sys.exit(main())
