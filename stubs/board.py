#!/usr/bin/env python3
"""Stand-in for a Talvavan DDR test board on a USB serial port (a device, plain).

Start it in the program's working directory with a port name, before the program:
    python3 stubs/board.py COM5
It makes the socket COM5 there, which the program's SerialPort stand-in opens as the port, and
COM5.device, the device name it gives itself, which the WMI stand-in lists; both go when it
stops. It sits at its test menu, as a board does once its test programmer runs, and answers
the board's serial protocol:
  - a bare CR gets the menu, in one write;
  - "N" + CR starts test N, or for a test with parameters asks for them (a reply holding
    "input") and starts it with the next line, the values comma-separated in menu order;
  - a test streams its output and ends with a write holding the whole end prompt.
"""
import os
import signal
import socket
import sys
import time

PROMPT = "Please press ENTER to continue:"
CDC_MAX = 0x3F
EYE_RADIUS = 20


def basic_test(write):
    for pattern in ("0x55AA55AA", "0xAA55AA55", "0x00000000", "0xFFFFFFFF"):
        time.sleep(0.2)
        write("Write/read pattern %s ... PASS\n" % pattern)
    write("DDR Basic Test PASS\n" + PROMPT)


def cdc_scan(write, rout_max, cdc_step):
    """Scans rout 0..rout_max, rdcdc and wrcdc 0..CDC_MAX by cdc_step. A point passes inside an
    eye around a centre that moves with rout; a line holds rout, rdcdc, wrcdc, errRx, errAll and
    the two fail times, the last four 0 for PASS."""
    scan_max = CDC_MAX - CDC_MAX % cdc_step
    write("Scan range [0,%d,%d]\nPass range [%d,%d]\nrout, rdcdc, wrcdc, errRx, errAll, t1, t2\n"
          % (cdc_step, scan_max, 0x20 - cdc_step, 0x20 + cdc_step))
    for rout in range(rout_max + 1):
        rd_centre, wr_centre = 0x20 + 4 * rout, 0x1C - 2 * rout
        for rdcdc in range(0, scan_max + 1, cdc_step):
            lines = []
            for wrcdc in range(0, scan_max + 1, cdc_step):
                distance = (rdcdc - rd_centre) ** 2 + (wrcdc - wr_centre) ** 2
                errors = 0 if distance <= EYE_RADIUS ** 2 else distance // 16 + 1
                fail_time = 1 if errors else 0
                lines.append("%d, %d, %d, %d, %d, %d, %d\n"
                             % (rout, rdcdc, wrcdc, errors, 2 * errors, fail_time, fail_time))
            write("".join(lines))
            time.sleep(0.05)
    write("DDR CDC Scan done\n" + PROMPT)


# cue, name, parameters (name, min, step, max), test
MENU = [
    ("1", "DDR Basic Test", [], basic_test),
    ("2", "DDR CDC Scan", [("ROUT_MAX", 0, 1, 3), ("CDC_STEP", 8, 8, 16)], cdc_scan),
]


def menu_text():
    lines = ["Talvavan DDR test menu"]
    for cue, name, pars, _ in MENU:
        options = ";".join("%s(%d,%d,%d)" % par for par in pars)
        lines.append("%s: %s [%s]" % (cue, name, options) if pars else "%s: %s" % (cue, name))
    return "\n".join(lines) + "\nSelect test:"


class Board:
    def __init__(self):
        self.waiting = None  # the test whose parameters come with the next line

    def answer(self, line, write):
        if self.waiting is not None:
            test, self.waiting = self.waiting, None
            _, name, pars, run = test
            try:
                values = [int(value) for value in line.split(",")]
            except ValueError:
                values = []
            if len(values) != len(pars) or any(
                    not (lo <= v <= hi and (v - lo) % step == 0) for v, (_, lo, step, hi) in zip(values, pars)):
                write("Invalid input for %s\n%s" % (name, PROMPT))
                return
            run(write, *values)
            return
        for test in MENU:
            if line == test[0]:
                if test[2]:
                    self.waiting = test
                    write("Please input %s:" % ",".join(par[0] for par in test[2]))
                else:
                    test[3](write)
                return
        write(menu_text())


def serve(port_name):
    device_file = port_name + ".device"
    server = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
    if os.path.exists(port_name):
        os.unlink(port_name)
    server.bind(port_name)
    server.listen(1)
    with open(device_file, "w") as f:
        f.write("Talvavan USB Download 9008 (%s)\n" % port_name)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    board = Board()
    try:
        while True:
            client, _ = server.accept()
            pending = b""
            try:
                while True:
                    data = client.recv(4096)
                    if not data:
                        break
                    pending += data
                    while b"\r" in pending:
                        line, pending = pending.split(b"\r", 1)
                        board.answer(line.decode("ascii", "replace").strip(),
                                     lambda text: client.sendall(text.encode("ascii")))
            except OSError:
                pass
            client.close()
    except KeyboardInterrupt:
        pass
    finally:
        server.close()
        for path in (port_name, device_file):
            if os.path.exists(path):
                os.unlink(path)


if __name__ == "__main__":
    if len(sys.argv) != 2:
        sys.exit("usage: board.py PORT (e.g. COM5)")
    serve(sys.argv[1])
