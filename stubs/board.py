#!/usr/bin/env python3
"""Stand-in for the station's STM controller board: a pseudo-terminal linked at the path given
(a name that Mono's SerialPort lists, such as /dev/ttyACM77). It reads FormSTM's command packets,
keeps the two heaters' state and answers each packet with the temperatures, line 1 the top and
line 5 the bottom, that move toward the set point while a heater is on and toward room temperature
while it is off. It prints each packet it gets."""
import os
import sys
import tty

ROOM = 25
BOTTOM_WORKING = 180
STEP = 3


def approach(value, target):
    return value + max(-STEP, min(STEP, target - value))


def main(link):
    master, slave = os.openpty()
    tty.setraw(slave)  # the slave stays open so that a Disconnect does not end the stand-in
    if os.path.islink(link):
        os.unlink(link)
    os.symlink(os.ttyname(slave), link)
    top, bottom, set_point, top_on, bottom_on = ROOM, ROOM, 0, False, False
    data = b""
    while True:
        data += os.read(master, 256)
        while len(data) >= 2:
            top_cmd, bottom_cmd = chr(data[0]), chr(data[1])
            size = 5 if top_cmd in "AN" or bottom_cmd in "GM" else 2
            if len(data) < size:
                break
            packet, data = data[:size].decode("ascii", "replace"), data[size:]
            print(packet, flush=True)
            if top_cmd == "A":
                top_on, set_point = True, int(packet[2:])
            elif top_cmd in "Nf":
                top_on = False
            if bottom_cmd == "b":
                bottom_on = True
            elif bottom_cmd in "Bg":
                bottom_on = False
            top = approach(top, max(set_point, ROOM) if top_on else ROOM)
            bottom = approach(bottom, BOTTOM_WORKING if bottom_on else ROOM)
            reply = "TOP\r\n%d\r\nSET\r\n%d\r\nBOTTOM\r\n%d\r\n" % (top, set_point, bottom)
            os.write(master, reply.encode("ascii"))


if __name__ == "__main__":
    main(sys.argv[1])
