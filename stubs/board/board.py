#!/usr/bin/env python3
"""Stand-in for the board's monitor program (not the real firmware).

It opens one end of a pseudo-terminal pair (made by socat) as if it were the board's serial
line, reads the frames the PC programs send and answers each with exactly one reply.

Frame, both directions: an 18-byte header, then a payload.
  0-1  command letters (ASCII)      2  command number      3  address length
  4-11 address, 8 bytes             12-13 data length       14 zero    15 data type
  16-17 count of payload bytes after the header
Multi-byte fields are in the target's byte order (--endian, the project's BIG/LITTLE).
A reply repeats the request's first 16 header bytes, then its own payload count and payload.

Commands are looked up in COMMANDS (letters -> number, handler); a handler gets the board,
the decoded header and the payload and returns the reply payload. Memory is a byte dict that
`mw` writes; it is saved as a hex dump to --dump after each write and on SIGUSR1/SIGTERM.
"""
import argparse
import os
import select
import signal
import struct
import sys
import termios
import tty

HEADER_LENGTH = 18


class Board:
    def __init__(self, endian, dump):
        self.order = '>' if endian == 'big' else '<'
        self.dump = dump
        self.memory = {}          # address -> byte
        self.registers = {}       # name -> value
        self.connect = b''        # last cs payload (CPU number, model, embed function, ...)

    def header(self, raw):
        address, data_length = struct.unpack(self.order + 'QH', raw[4:14])
        count, = struct.unpack(self.order + 'H', raw[16:18])
        return {'cmd': raw[0:2].decode('ascii', 'replace'), 'no': raw[2], 'alen': raw[3],
                'address': address, 'length': data_length, 'type': raw[15], 'count': count}

    def reply(self, raw, payload):
        return raw[0:16] + struct.pack(self.order + 'H', len(payload)) + payload

    def save(self):
        """Writes the memory as lines 'AAAAAAAA: hh hh ...', 16 consecutive bytes at most."""
        if not self.dump:
            return
        lines = []
        addresses = sorted(self.memory)
        i = 0
        while i < len(addresses):
            start = addresses[i]
            row = []
            while i < len(addresses) and addresses[i] == start + len(row) and len(row) < 16:
                row.append(self.memory[addresses[i]])
                i += 1
            lines.append('%08X: %s\n' % (start, ' '.join('%02X' % b for b in row)))
        temp = self.dump + '.tmp'
        with open(temp, 'w') as f:
            f.writelines(lines)
        os.replace(temp, self.dump)


def cmd_connect(board, head, payload):
    """cs: the PC connects; the payload holds CPU number, model and embed function."""
    board.connect = payload
    board.registers['vector'] = head['address']
    return b''


def cmd_stack(board, head, payload):
    """sp: sets the stack pointer to the header address."""
    board.registers['sp'] = head['address']
    return b''


def cmd_memory_write(board, head, payload):
    """mw: stores the payload at the header address."""
    for i, b in enumerate(payload):
        board.memory[head['address'] + i] = b
    board.save()
    return b''


def cmd_interrupt_machine_size(board, head, payload):
    """im: 002 declares it (number 27) but never sends it; its meaning is not known, so the
    board keeps the header address and payload it got and acknowledges."""
    board.registers['im'] = (head['address'], payload)
    return b''


COMMANDS = {
    'mw': (6, cmd_memory_write),
    'cs': (24, cmd_connect),
    'im': (27, cmd_interrupt_machine_size),
    'sp': (28, cmd_stack),
}


def serve(board, fd):
    buffer = b''
    while True:
        select.select([fd], [], [])
        try:
            data = os.read(fd, 4096)
        except OSError:
            data = b''
        if not data:
            return
        buffer += data
        while len(buffer) >= HEADER_LENGTH:
            head = board.header(buffer)
            size = HEADER_LENGTH + head['count']
            if len(buffer) < size:
                break
            raw, payload, buffer = buffer[:HEADER_LENGTH], buffer[HEADER_LENGTH:size], buffer[size:]
            entry = COMMANDS.get(head['cmd'])
            if entry is None or entry[0] != head['no']:
                sys.stderr.write('board: unknown %s/%d\n' % (head['cmd'], head['no']))
                answer = b''
            else:
                answer = entry[1](board, head, payload)
            sys.stderr.write('board: %s/%d address %X count %d\n'
                             % (head['cmd'], head['no'], head['address'], head['count']))
            os.write(fd, board.reply(raw, answer))


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', required=True, help='pseudo-terminal end to open')
    parser.add_argument('--dump', help='file the memory hex dump is written to')
    parser.add_argument('--endian', choices=['big', 'little'], default='big')
    args = parser.parse_args()

    board = Board(args.endian, args.dump)
    board.save()
    signal.signal(signal.SIGUSR1, lambda *a: board.save())
    signal.signal(signal.SIGTERM, lambda *a: (board.save(), sys.exit(0)))
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd, termios.TCSANOW)
    serve(board, fd)
    board.save()


if __name__ == '__main__':
    main()
