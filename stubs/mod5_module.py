#!/usr/bin/env python3
"""Stand-in for a Mod5 measuring module on USB HID, for trying Zenrodex without the device.

It opens a pseudo-terminal and reaches it through a link named .../hid#vid_XXXX&pid_0001, as a
Windows device path carries the vendor and product IDs, prints the link's path on its first line,
then answers 63-byte reports until it is killed, printing each report it gets, in hex, on stderr.
Each answer is one 63-byte report led by the leading byte it received. The stop-measure report
(1A ...) gets no answer; 14 00 gets the CO2 module's state, little-endian, as RepCommand2000 reads
it, from values of its own and its running time; anything else gets its command and sub-command
bytes and a 0 acknowledgement.
Usage: python3 stubs/mod5_module.py [VID in hex, default 04d8]
"""
import os
import signal
import struct
import sys
import tempfile
import time
import tty

REPORT = 63


def co2_state(started):
    seconds = int(time.monotonic() - started)
    # Etat, reference and auto counters, battery charge, then battery, detector, internal,
    # sensor temperature and humidity, run times, power and reference voltages.
    return struct.pack("<BBBhhB5f4H2f", 0x14, 0x00, 1, 120, 3, 0,
                       3.7, 24.5, 23.0, 22.5, 45.0,
                       seconds // 3600, seconds % 3600, seconds // 3600, seconds % 3600,
                       5000.0, 2500.0)


def main():
    vid = sys.argv[1] if len(sys.argv) > 1 else "04d8"
    master, slave = os.openpty()
    tty.setraw(slave)
    folder = tempfile.mkdtemp()
    link = os.path.join(folder, "hid#vid_%s&pid_0001" % vid)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print(link, flush=True)
    started = time.monotonic()
    pending = b""
    try:
        while True:
            pending += os.read(master, 1024)
            while len(pending) >= REPORT:
                report, pending = pending[:REPORT], pending[REPORT:]
                print(report.hex(" "), file=sys.stderr, flush=True)
                command = report[1:3]
                if command[0] == 0x1A:
                    continue
                data = co2_state(started) if command == b"\x14\x00" else command + b"\x00"
                os.write(master, (report[:1] + data).ljust(REPORT, b"\0"))
    finally:
        os.unlink(link)
        os.rmdir(folder)


if __name__ == "__main__":
    main()
