#!/usr/bin/env python3
"""Stand-in for the relay tester instrument: plays it on standard input and output, which
stubs/bench joins to a pseudo-terminal. Lines end in '\r'; the protocol is the one in the README.

  tester.py [--idle] [RELAY ...]     RELAY: rh=315,lh=318,pu=14.2,da=4.1,cn=35

Each RELAY is one simulated relay (coil ohms RH and LH, pick-up and drop-away volts, contact
milliohms); after a contact run ends (#CNT0) the next one is on the bench, the last one stays.
With --idle a pick-up or drop-away step is accepted but gives no result: the instrument goes IDLE.
"""
import os
import sys
import threading
import time

DEFAULT = {"rh": 315.0, "lh": 318.0, "pu": 14.2, "da": 4.1, "cn": 35.0}
MEASURE_SECONDS = 1.2

args = [arg for arg in sys.argv[1:] if arg]
idle = "--idle" in args
relays = [dict(DEFAULT, **{k: float(v) for k, v in (p.split("=") for p in arg.split(","))})
          for arg in args if arg != "--idle"] or [dict(DEFAULT)]
relay = 0
busy_until = 0.0
span = stored_span = 0
lock = threading.Lock()


def send(line):
    with lock:
        os.write(1, (line + "\r").encode())


def measure(key, side, step, volts):
    global busy_until
    busy_until = time.time() + MEASURE_SECONDS
    if not idle:
        threading.Timer(MEASURE_SECONDS, send, ["%s=%s,%s,%.2f" % (key, side, step, volts)]).start()


def handle(cmd):
    global relay, span, stored_span
    r = relays[relay]
    if cmd in ("?CR3", "?CR4"):
        send("CR=%.1f" % (r["rh"] if cmd == "?CR3" else r["lh"]))
    elif cmd == "?CR1":
        send("CR=%.2f" % (100.0 * (1 + span / 200.0)))
    elif cmd == "?B":
        send("BUSY" if time.time() < busy_until else "IDLE")
    elif len(cmd) == 9 and cmd[:3] in ("$Q2", "$E2") and cmd[3] in "34" and cmd[4] in "012":
        send("OK")
        pick_up = cmd[1] == "Q"
        volts = (r["pu"] if pick_up else r["da"]) + 0.1 * int(cmd[4]) + (0.05 if cmd[3] == "4" else 0)
        measure("QU" if pick_up else "EA", cmd[3], cmd[4], volts)
    elif len(cmd) == 8 and cmd.startswith("#CN21") and cmd[5] in "01" and cmd[6:].isdigit():
        send("CN=%s,%.2f" % (cmd[6:], r["cn"] + 0.1 * int(cmd[6:])))
    elif cmd.startswith("#CNT"):
        if cmd == "#CNT0":
            relay = min(relay + 1, len(relays) - 1)
    elif cmd in ("%C+", "%C-", "%CS"):
        if cmd == "%CS":
            stored_span = span
            sys.stderr.write("tester: span %d stored\n" % span)
        else:
            span += 1 if cmd == "%C+" else -1
        send("OK")
    else:
        send("NOK")


def main():
    pending = ""
    while True:
        data = os.read(0, 256)
        if not data:
            return
        pending += data.decode(errors="replace")
        while "\r" in pending:
            cmd, pending = pending.split("\r", 1)
            cmd = cmd.strip()
            if cmd:
                sys.stderr.write("tester: <- %s\n" % cmd)
                handle(cmd)


if __name__ == "__main__":
    main()
