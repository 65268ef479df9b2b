#!/usr/bin/env python3
"""Stand-in for a Gartenex sensor, for trying Zenrodex without the device.

It opens a pseudo-terminal, prints the terminal's path on its first line, then answers frames
until it is killed, printing each frame it gets, in hex, on stderr. It answers the UART protocol
(FF 02 LL CC data... 03, the command CC at byte 3) and MODBUS RTU reads (slave 1, function 3):
mode 0 gives its reference (the argument, default D-LINE01), every other mode the count of its
measures and the measures, and the measure read 0x13 one measure. Each measure is a name of
8 ASCII bytes, NUL-padded, then a little-endian float. It keeps what the display (0x0A), date (0x02),
name (0x0E) and period (0x16) writes bring, and answers the 0x30 query with 1F 00 and the last
period byte written.
Usage: python3 stubs/gartenex_sensor.py [reference]
"""
import os
import select
import struct
import sys
import tty

MEASURES = [("TEMP", 21.5), ("HUM", 48.0), ("CO2", 415.0), ("PRESS", 1013.25), ("BAT", 3.5)]
state = {0x0A: b"", 0x02: b"", 0x0E: b"", 0x16: b"\x0a"}


def record(index):
    name, value = MEASURES[index]
    return name.encode("ascii").ljust(8, b"\0") + struct.pack("<f", value)


def mode_data(mode, reference):
    if mode == 0:
        return reference.encode("ascii").ljust(16, b"\0")
    return bytes([len(MEASURES)]) + b"".join(record(i) for i in range(len(MEASURES)))


def crc16(data):
    crc = 0xFFFF
    for byte in data:
        crc ^= byte
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return struct.pack("<H", crc)


def answer(frame, reference):
    if len(frame) == 8 and frame[0] == 0x01 and frame[1] == 0x03:
        if crc16(frame[:6]) != frame[6:]:
            return b""
        data = mode_data(frame[2], reference).ljust(2 * frame[5], b"\0")
        reply = bytes([0x01, 0x03, len(data)]) + data
        return reply + crc16(reply)
    if len(frame) < 5 or frame[0] != 0xFF or frame[1] != 0x02:
        return b""
    command, data = frame[3], frame[4:-1]
    if command == 0x20:
        data = mode_data(data[0], reference)
    elif command == 0x13:
        data = record(data[0]) if data[0] < len(MEASURES) else b""
    elif command == 0x30:
        data = bytes([0x1F, 0x00]) + state[0x16][:1]
    elif command in state:
        state[command] = data
        data = b""
    else:
        return b""
    return bytes([0xFF, 0x02, 1 + len(data), command]) + data + b"\x03"


def main():
    reference = sys.argv[1] if len(sys.argv) > 1 else "D-LINE01"
    master, slave = os.openpty()
    tty.setraw(slave)
    print(os.ttyname(slave), flush=True)
    while True:
        frame = os.read(master, 1024)
        # The rest of a burst follows within a few milliseconds.
        while select.select([master], [], [], 0.02)[0]:
            frame += os.read(master, 1024)
        print(frame.hex(" "), file=sys.stderr, flush=True)
        reply = answer(frame, reference)
        if reply:
            os.write(master, reply)


if __name__ == "__main__":
    main()
