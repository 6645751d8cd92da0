#!/usr/bin/env python3
# Stands in for the instrument's controller board (valves, pumps, particle counter, LEDs,
# buzzer, clock), reached by the program as serial port "PICSerial". socat runs it on the far
# end of a pty: command lines come in on stdin, replies go out on stdout, each line ending
# "\r\n". Every answer is computed from the state kept here; see stubs/board-line.sh.
#
# Settings (command line --name=value, else environment BOARD_<NAME>, else the default):
#   ambient     ambient particle concentration (F density while the valve is on ambient)
#   fitfactor   mask density = ambient / fitfactor (F density while the valve is on the mask)
#   count       samples reported per F reply (0 means "no data")
#   errflag     8-digit error flag of the F reply
#   cdate mdate calibration / manufacturing date yyyyMMdd, stored like the other values (the
#               stored calibration is more than a year old, so the instrument is past its due date)
#   serial bv version mfr   serial number, board version, PIC version text, manufacturer
#   ld_upper ld_lower alcohol coeff ltc pgt wp1 wp4 wvp sw   parameters shown by K/E/LTC/...
#   ldt pumpt spumpt        starting hour counters
#   hour_seconds            real seconds per counted hour (default 3600)
#   echo        1: echo each received line before its reply until ECHO0 (default 1)
#   mute        1: the board takes in lines but neither acts on nor answers them (default 0)
#   ai1..ai8    fixed volts for an analogue channel instead of the computed value
#   state       file that receives the state as JSON after every command
#   control     JSON file re-read before every command; its keys override the settings above
#               (e.g. {"fitfactor": 50}) so a test can change them while the line runs
import json
import os
import sys
import time
from datetime import datetime, timedelta

DEFAULTS = {
    "ambient": 3000.0, "fitfactor": 200.0, "count": 5, "errflag": "00000000",
    "cdate": "20250401", "mdate": "20240401", "serial": "0001234", "bv": 1, "version": "1.00",
    "mfr": "BOARD STAND-IN", "ld_upper": 120, "ld_lower": 80, "alcohol": 75,
    "coeff": 1.0, "ltc": 1.0, "pgt": 1000, "wp1": 400, "wp4": 3000, "wvp": 128, "sw": 0,
    "ldt": 0, "pumpt": 0, "spumpt": 0, "hour_seconds": 3600.0, "echo": 1, "mute": 0,
    "state": None, "control": None,
}
for _n in range(1, 9):
    DEFAULTS["ai%d" % _n] = None

SAMPLE_FLOW = 1.67   # cc per second through the counter, for the raw counts of Y
# settings copied into the board's own state (changed later by commands or the control file)
FIELDS = {"cdate": str, "mdate": str, "serial": str, "bv": int, "version": str, "mfr": str,
          "coeff": float, "ltc": float, "pgt": int, "wp1": int, "wp4": int, "wvp": int,
          "alcohol": int}


def settings(argv):
    s = dict(DEFAULTS)
    for key in DEFAULTS:
        env = os.environ.get("BOARD_" + key.upper())
        if env is not None:
            s[key] = env
    for arg in argv:
        if arg.startswith("--") and "=" in arg:
            key, val = arg[2:].split("=", 1)
            key = key.replace("-", "_")
            if key not in DEFAULTS:
                sys.exit("board.py: unknown setting " + key)
            s[key] = val
    return s


def num(v, kind=float):
    try:
        return kind(float(v)) if kind is int else kind(v)
    except (TypeError, ValueError):
        return kind(0)


def fmt(x):
    """Shortest text that reads back as the same double."""
    return repr(float(x))


class Board:
    def __init__(self, s):
        self.s = s
        self.control_mtime = None
        now = time.monotonic()
        h = num(s["hour_seconds"]) or 3600.0
        self.valve = 0
        self.pump = False
        self.spump = False
        self.n95 = False
        self.peltier = False
        self.led = "OFF"
        self.powered = True
        self.echo = num(s["echo"], int) != 0
        self.swmode = 1
        self.buzzer_count = 0
        self.last_buzz = None
        self.poff_count = 0
        self.reboot_count = 0
        self.clock_offset = 0.0
        for key, kind in FIELDS.items():
            setattr(self, key, str(s[key]) if kind is str else num(s[key], kind))
        # run times in seconds; shown in whole hours
        self.run = {"ldt": num(s["ldt"]) * h, "pumpt": num(s["pumpt"]) * h,
                    "spumpt": num(s["spumpt"]) * h}
        self.last_tick = now
        self.f_count = 0
        self.last_command = ""

    # --- settings that may change while running -------------------------------------------
    def reload_control(self):
        path = self.s.get("control")
        if not path:
            return
        try:
            mtime = os.stat(path).st_mtime
        except OSError:
            return
        if mtime == self.control_mtime:
            return
        self.control_mtime = mtime
        try:
            with open(path) as f:
                data = json.load(f)
        except (OSError, ValueError) as e:
            print("board.py: control file: %s" % e, file=sys.stderr)
            return
        for key, val in data.items():
            if key in DEFAULTS:
                self.s[key] = val
                kind = FIELDS.get(key)
                if kind:
                    setattr(self, key, str(val) if kind is str else num(val, kind))

    def hour_seconds(self):
        return num(self.s["hour_seconds"]) or 3600.0

    def tick(self):
        now = time.monotonic()
        dt = now - self.last_tick
        self.last_tick = now
        if self.powered:
            self.run["ldt"] += dt
        if self.powered and self.pump:
            self.run["pumpt"] += dt
        if self.powered and self.spump:
            self.run["spumpt"] += dt

    def hours(self, name):
        return int(self.run[name] // self.hour_seconds())

    def clock(self):
        return datetime.now() + timedelta(seconds=self.clock_offset)

    # --- measured values ------------------------------------------------------------------
    def ambient(self):
        return num(self.s["ambient"])

    def density(self):
        amb = self.ambient()
        if self.valve == 1:
            return amb
        ff = num(self.s["fitfactor"])
        return amb / ff if ff > 0 else amb

    def errflag(self):
        return str(self.s["errflag"]).zfill(8)[:8]

    def raw_counts(self):
        return min(9999999, int(round(self.density() * SAMPLE_FLOW)))

    def ai_volts(self, n):
        fixed = self.s.get("ai%d" % n)
        if fixed is not None:
            return num(fixed)
        on = self.powered
        # AI1..AI8, as the maintenance page (HiddenPage) numbers them
        return [
            2.50 if on else 0.0,                                    # AI1
            5.0 * self.wp1 / 737 if on and self.pump else 0.0,       # AI2
            5.0 * min(self.wp4, 50000) / 50000 if on and self.spump else 0.0,  # AI3
            5.0 * min(self.wvp, 255) / 255 if on and self.peltier else 0.0,    # AI4
            (1.00 + (1.50 if self.pump else 0.0)) if on else 0.0,   # AI5
            0.75 if on else 0.0,                                    # AI6
            2.50 if on else 0.0,                                    # AI7
            3.00 if on else 0.0,                                    # AI8
        ][n - 1]

    # --- commands -------------------------------------------------------------------------
    def handle(self, cmd):
        """Returns the reply lines for one command line."""
        self.tick()
        self.last_command = cmd
        u = cmd.upper()

        def arg(head):
            return cmd[len(head):].strip()

        def has_num(head):
            a = arg(head)
            return a != "" and a.lstrip("-").replace(".", "", 1).isdigit()

        # longest headings first: SPUMPT before SPUMP, PUMPT before PUMP, SWMODE before SW,
        # VALVE before V, ECHO before E, LEDOFF before LEDR...
        if u.startswith("SPUMPT"):
            return self.counter("spumpt", "SPUMPT", arg("SPUMPT"))
        if u.startswith("PUMPT"):
            return self.counter("pumpt", "PUMPT", arg("PUMPT"))
        if u.startswith("LDT"):
            return self.counter("ldt", "LDT", arg("LDT"))
        if u.startswith("SPUMP"):
            self.spump = arg("SPUMP") == "1"
            return ["SPUMPOK"]
        if u.startswith("PUMP"):
            self.pump = arg("PUMP") == "1"
            return ["PUMPOK"]
        if u.startswith("SWMODE"):
            self.swmode = num(arg("SWMODE"), int)
            return []
        if u == "SW":
            return ["SW%d" % num(self.s["sw"], int)]
        if u.startswith("ECHO"):
            self.echo = arg("ECHO") == "1"
            return []
        if u.startswith("VALVE"):
            a = arg("VALVE")
            if a == "":
                return ["VALVE%d" % self.valve]
            if a in ("0", "1"):
                self.valve = int(a)
                return ["VALVEOK"]
            return ["VALVENG"]
        if u.startswith("LED"):
            colour = {"LEDR": "RED", "LEDG": "GREEN", "LEDY": "YELLOW", "LEDOFF": "OFF"}.get(u)
            if colour is None:
                return ["LEDNG"]
            self.led = colour
            return [u + "OK"]
        if u.startswith("LTC"):
            if has_num("LTC"):
                self.ltc = num(arg("LTC"))
                return ["LTCOK"]
            return ["LTC" + fmt(self.ltc)]
        if u.startswith("CDATE"):
            return self.date_field("cdate", "CDATE", arg("CDATE"))
        if u.startswith("MDATE"):
            return self.date_field("mdate", "MDATE", arg("MDATE"))
        if u.startswith("WSER"):
            if arg("WSER"):
                self.serial = arg("WSER")
                return ["WSEROK"]
            return ["WSER" + self.serial]
        if u.startswith("MFR"):
            if arg("MFR"):
                self.mfr = arg("MFR")
                return ["MFROK"]
            return ["MFR" + self.mfr]
        if u.startswith("BV"):
            if has_num("BV"):
                self.bv = num(arg("BV"), int)
                return ["BVOK"]
            return ["BV%d" % self.bv]
        if u.startswith("BZ"):
            a = arg("BZ")
            self.buzzer_count += 1
            self.last_buzz = num(a, int) * 10 if a else 100   # milliseconds
            return ["BZOK"]
        if u == "POFF":
            self.powered = False
            self.poff_count += 1
            print("board.py: POFF (power off requested)", file=sys.stderr, flush=True)
            return ["POFFOK"]
        if u == "REBOOT":
            self.reboot_count += 1
            self.powered = True
            self.valve = 0
            self.pump = self.spump = self.n95 = self.peltier = False
            self.led = "OFF"
            print("board.py: REBOOT (reboot requested)", file=sys.stderr, flush=True)
            return ["REBOOTOK"]
        if u.startswith("PGT"):
            if has_num("PGT"):
                self.pgt = num(arg("PGT"), int)
                return ["PGTOK"]
            return ["PGT%d" % self.pgt]
        if u.startswith("WP1"):
            if has_num("WP1"):
                self.wp1 = num(arg("WP1"), int)
                return ["WP1OK"]
            return ["WP1%d/%d" % (self.wp1, self.wp1 if self.pump else 0)]
        if u.startswith("WP4"):
            if has_num("WP4"):
                self.wp4 = num(arg("WP4"), int)
                return ["WP4OK"]
            return ["WP4%d/%d" % (self.wp4, self.wp4 if self.spump else 0)]
        if u.startswith("WVP"):
            if has_num("WVP"):
                self.wvp = num(arg("WVP"), int)
                self.peltier = self.wvp > 0
                return ["WVPOK"]
            return ["WVP%d" % self.wvp]
        if u.startswith("AI") and arg("AI").isdigit() and 1 <= int(arg("AI")) <= 8:
            n = int(arg("AI"))
            v = self.ai_volts(n)
            raw = max(0, min(1023, int(round(v / 5.0 * 1023))))
            return ["AI%d,%d(%.2fV)" % (n, raw, v)]
        if u in ("H0", "H1"):
            self.n95 = u == "H1"
            return [u + "OK"]
        if u == "F":
            self.f_count += 1
            return ["AF", "%s;%d;%s" % (fmt(self.density()), num(self.s["count"], int),
                                        self.errflag())]
        if u == "Y":
            return self.y_reply()
        if u == "K":
            return self.k_reply()
        if u == "N":
            return ["AN"]
        if u.startswith("T"):
            return self.set_clock(arg("T"))
        if u.startswith("E"):
            if has_num("E"):
                self.coeff = num(arg("E"))
                return ["AE" + fmt(self.coeff)]
            return ["E" + fmt(self.coeff)]
        if u.startswith("R") and arg("R").isdigit():
            self.alcohol = int(arg("R"))
            return ["ROK"]
        if u == "R":
            return ["R%02d" % self.alcohol]
        if u == "V":
            return ["V" + self.version]
        return ["NG"]

    def counter(self, name, head, a):
        if a == "":
            return ["%s%d" % (head, self.hours(name))]
        if not a.isdigit():
            return [head + "NG"]
        self.run[name] = int(a) * self.hour_seconds()   # 0 clears
        return [head + "OK"]

    def date_field(self, attr, head, a):
        if a == "":
            return [head + getattr(self, attr)]
        try:
            datetime.strptime(a, "%Y%m%d")
        except ValueError:
            return [head + "NG"]
        setattr(self, attr, a)
        return [head + "OK"]

    def set_clock(self, a):
        if a == "":
            return ["T" + self.clock().strftime("%y,%m,%d,%H,%M,%S")]
        try:
            t = datetime.strptime(a.replace(" ", ""), "%y,%m,%d,%H,%M,%S")
        except ValueError:
            return ["TNG"]
        self.clock_offset = (t - datetime.now()).total_seconds()
        return ["TOK"]

    def conc7(self, x):
        for d in (2, 1, 0):
            text = "%7.*f" % (d, x)
            if len(text) <= 7:
                return text
        return "9999999"

    def y_reply(self):
        return [
            "AY",
            "VALVE:%d" % self.valve,
            "PUMP :%d" % int(self.pump),
            "SPUMP:%d" % int(self.spump),
            "N95  :%d" % int(self.n95),
            "LED  :%s" % self.led,
            "LDT  :%d" % self.hours("ldt"),
            "PUMPT:%d" % self.hours("pumpt"),
            "SPMPT:%d" % self.hours("spumpt"),
            "Cnt1:%7d %s" % (self.raw_counts(), self.conc7(self.density())),
            "FLAG :%s" % self.errflag(),
        ]

    def k_reply(self):
        return [
            "AK",
            "E     :%s" % fmt(self.coeff),
            "LTC   :%s" % fmt(self.ltc),
            "PGT   :%d" % self.pgt,
            "WP1   :%d" % self.wp1,
            "LD    :%4d %4d" % (num(self.s["ld_upper"], int), num(self.s["ld_lower"], int)),
            "WP4   :%d" % self.wp4,
            "WVP   :%d" % self.wvp,
            "BV    :%d" % self.bv,
            "SER   :%s" % self.serial,
            "CDATE :%s" % self.cdate,
            "ALCOHOL:%02d" % self.alcohol,
        ]

    # --- state dump -----------------------------------------------------------------------
    def state(self):
        return {
            "valve": self.valve, "valve_name": "ambient" if self.valve == 1 else "mask",
            "pump": self.pump, "sheath_pump": self.spump, "n95": self.n95,
            "peltier": self.peltier, "led": self.led, "powered": self.powered,
            "echo": self.echo, "swmode": self.swmode,
            "buzzer_count": self.buzzer_count, "last_buzz_ms": self.last_buzz,
            "poff_count": self.poff_count, "reboot_count": self.reboot_count,
            "clock": self.clock().strftime("%Y-%m-%d %H:%M:%S"),
            "clock_offset_s": round(self.clock_offset, 3),
            "cdate": self.cdate, "mdate": self.mdate, "serial": self.serial, "bv": self.bv,
            "version": self.version, "mfr": self.mfr, "coeff": self.coeff, "ltc": self.ltc,
            "pgt": self.pgt, "wp1": self.wp1, "wp4": self.wp4, "wvp": self.wvp,
            "alcohol": self.alcohol, "ldt_hours": self.hours("ldt"),
            "pumpt_hours": self.hours("pumpt"), "spumpt_hours": self.hours("spumpt"),
            "ambient": self.ambient(), "fitfactor": num(self.s["fitfactor"]),
            "density": self.density(), "f_count": self.f_count,
            "last_command": self.last_command,
        }

    def dump(self):
        path = self.s.get("state")
        if not path:
            return
        tmp = path + ".tmp"
        with open(tmp, "w") as f:
            json.dump(self.state(), f, indent=1)
        os.replace(tmp, path)


def main():
    board = Board(settings(sys.argv[1:]))
    board.dump()
    out = sys.stdout.fileno()
    line = bytearray()
    while True:
        data = os.read(sys.stdin.fileno(), 256)
        if not data:
            break
        for b in data:
            if b == 0x1B:            # ESC: no reply, drop the partial line
                line.clear()
            elif b in (0x0D, 0x0A):  # CR, LF or CRLF ends a line; empty lines are ignored
                if not line:
                    continue
                cmd = line.decode("ascii", "replace").strip()
                line.clear()
                if not cmd:
                    continue
                board.reload_control()
                if num(board.s["mute"], int):
                    continue
                echo = board.echo
                replies = board.handle(cmd)
                text = ((cmd + "\r\n") if echo else "") + "".join(r + "\r\n" for r in replies)
                if text:
                    os.write(out, text.encode("ascii", "replace"))
                board.dump()
            else:
                line.append(b)


if __name__ == "__main__":
    main()
