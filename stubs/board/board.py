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
the decoded header and the payload and returns the reply payload, or None when the reply comes
later (`go`). A frame whose letters or number are not in the table is answered with number 0x17
and no payload. Memory is a byte dict (unwritten bytes read 0); it is saved as a hex dump to
--dump after each write and on SIGUSR1/SIGTERM.

The board keeps an H8 register file (ER0-ER7, PC, CCR) and a breakpoint table. It cannot execute
H8 code: `go` sets PC to the header address and moves it to the next enabled breakpoint after it
in address order; the `go` reply is then the break report (address field = PC, payload = the
37-byte register image: ER0-ER7 and PC as 4-byte big-endian words, then CCR). With no enabled
breakpoint after PC the board stays running until `st`, whose reply is the same report for the
PC it had. In the interpreter run the PC program steps the board with `ss` (address = the next
instruction it decoded); each reply is a trace record: the register image, then the values of the
traced addresses (`tw`). `rr` returns the register file in the order of the H8 register list (ER0-ER7, E0-E7,
R0-R7, R0H-R7H, R0L-R7L, PC, CCR, SP), each in target order.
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
    def __init__(self, endian, dump, mcu='h8'):
        self.order = '>' if endian == 'big' else '<'
        self.mcu = mcu
        self.rx = [0] * 25        # RX: R0-R15, ISP, USP, INTB, PC, PSW (row 20), BPC, BPSW, FINTV, FPSW
        self.rx[20] = 0x00010000  # PSW with the I flag set
        self.dump = dump
        self.memory = {}          # address -> byte
        self.registers = {}       # name -> value (cs, sp, im)
        self.connect = b''        # last cs payload (CPU number, model, embed function, ...)
        self.er = [0] * 8         # ER0-ER7
        self.pc = 0
        self.ccr = 0x80           # I bit set, as after reset
        self.breaks = {}          # address -> {'enable', 'hit', 'occurrence'}
        self.traces = {}          # traced address -> byte length (at most 3)
        self.watch_breaks = []    # watch-break conditions (at most 3)
        self.running = False

    def header(self, raw):
        address, data_length = struct.unpack(self.order + 'QH', raw[4:14])
        count, = struct.unpack(self.order + 'H', raw[16:18])
        return {'cmd': raw[0:2].decode('ascii', 'replace'), 'no': raw[2], 'alen': raw[3],
                'address': address, 'length': data_length, 'type': raw[15], 'count': count}

    def reply(self, raw, payload):
        return raw[0:16] + struct.pack(self.order + 'H', len(payload)) + payload

    def read(self, address, length):
        return bytes(self.memory.get(address + i, 0) for i in range(length))

    def write(self, address, data):
        for i, b in enumerate(data):
            self.memory[(address + i) & 0xFFFFFFFF] = b
        self.save()

    def image(self):
        """The 37-byte H8 register image of a break report: ER0-ER7, PC (big-endian), CCR."""
        return struct.pack('>9I', *(self.er + [self.pc])) + bytes([self.ccr])

    def report(self, raw, number, payload=None):
        """A break report: the request's header with this number, address = PC, register image
        (or the payload given: a step's trace record)."""
        head = raw[0:2] + bytes([number]) + raw[3:4] + struct.pack(self.order + 'Q', self.pc) + raw[12:16]
        return self.reply(head, self.image() if payload is None else payload)

    def next_break(self):
        """The lowest enabled breakpoint address after PC, or None."""
        after = [a for a, b in self.breaks.items() if b['enable'] and a > self.pc]
        return min(after) if after else None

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
    """sp: sets the stack pointer (ER7) to the header address."""
    board.registers['sp'] = head['address']
    board.er[7] = head['address'] & 0xFFFFFFFF
    return b''


def cmd_memory_write(board, head, payload):
    """mw: stores the payload at the header address."""
    board.write(head['address'], payload)
    return b''


def cmd_memory_read(board, head, payload):
    """mr, wr: the header's data length in bytes of memory at the header address."""
    return board.read(head['address'], head['length'])


def cmd_memory_copy(board, head, payload):
    """mp: copies `length` bytes from the low address half (source) to the high half
    (destination); data type 1 (move) fills the source with header byte 3 first."""
    destination, source = head['address'] >> 32, head['address'] & 0xFFFFFFFF
    data = board.read(source, head['length'])
    if head['type'] == 1:
        board.write(source, bytes([head['alen']]) * head['length'])
    board.write(destination, data)
    return b''


H8_REGISTERS = (['ER%d' % i for i in range(8)] + ['E%d' % i for i in range(8)] + ['R%d' % i for i in range(8)]
                + ['R%dH' % i for i in range(8)] + ['R%dL' % i for i in range(8)] + ['PC', 'CCR', 'SP'])


def cmd_register_read(board, head, payload):
    """rr: every register of the H8 register list, each in its size and the target order
    (RX: the 25 four-byte registers)."""
    if board.mcu == 'rx':
        return struct.pack(board.order + '25I', *board.rx)
    out = b''
    for i, name in enumerate(H8_REGISTERS):
        er = board.er[i % 8]
        value, size = {0: (er, 4), 1: (er >> 16, 2), 2: (er & 0xFFFF, 2), 3: ((er >> 8) & 0xFF, 1),
                       4: (er & 0xFF, 1)}.get(i // 8, (0, 0))
        if name == 'PC':
            value, size = board.pc, 4
        elif name == 'CCR':
            value, size = board.ccr, 1
        elif name == 'SP':
            value, size = board.er[7], 4
        out += value.to_bytes(size, 'big' if board.order == '>' else 'little')
    return out


def cmd_register_write(board, head, payload):
    """rw: ER0-ER7 and PC as 4-byte words, then CCR (1 byte), in the target order
    (RX: the 25 four-byte registers)."""
    if board.mcu == 'rx':
        board.rx = list(struct.unpack(board.order + '25I', payload[:100]))
        return b''
    if len(payload) < 37:
        raise ValueError('rw payload %d bytes' % len(payload))
    words = struct.unpack(board.order + '9I', payload[:36])
    board.er, board.pc, board.ccr = list(words[:8]), words[8], payload[36]
    return b''


def cmd_break_record(board, head, payload):
    """br: records an enabled breakpoint at the header address."""
    board.breaks.setdefault(head['address'], {'enable': True, 'hit': 0, 'occurrence': 0})
    return b''


def cmd_break_state(board, head, payload):
    """bs: hit count (u16), occurrence count (u16) and enable (1/0) of the address's breakpoint,
    created when unknown."""
    hit, occurrence = struct.unpack(board.order + 'HH', payload[0:4])
    board.breaks[head['address']] = {'enable': payload[4] == 1, 'hit': hit, 'occurrence': occurrence}
    return b''


def cmd_break_delete(board, head, payload):
    """bd: removes the address's breakpoint."""
    board.breaks.pop(head['address'], None)
    return b''


def cmd_break_clear(board, head, payload):
    """bc: removes every breakpoint."""
    board.breaks.clear()
    return b''


def cmd_watch_break(board, head, payload):
    """wb: mode 1 keeps a condition (address, size, operator, enable, value; at most 3), mode 0
    removes condition number payload[3]. The board cannot evaluate them (it runs no code)."""
    if payload[0] == 0:
        if payload[3] < len(board.watch_breaks):
            del board.watch_breaks[payload[3]]
    elif len(board.watch_breaks) < 3:
        board.watch_breaks.append((head['address'], head['length'], payload[1], payload[2], payload[6:]))
    return b''


def cmd_trace_watch(board, head, payload):
    """tw: payload 1 traces `length` bytes at the address (at most 3 addresses), 0 stops it."""
    if payload[0:1] == b'\x01':
        if head['address'] in board.traces or len(board.traces) < 3:
            board.traces[head['address']] = head['length']
    else:
        board.traces.pop(head['address'], None)
    return b''


def cmd_go(board, head, payload):
    """go: runs from the header address (all F = from the current PC); payload run mode and
    internal interrupt mode. Stops at the next enabled breakpoint after PC with a break report;
    without one it keeps running (no reply) until st."""
    if head['address'] != 0xFFFFFFFFFFFFFFFF:
        board.pc = head['address'] & 0xFFFFFFFF
    address = board.next_break()
    if address is None:
        board.running = True
        return None
    board.pc = address
    board.running = False
    return REPORT


def cmd_step(board, head, payload):
    """ss: one step of the interpreter run (the PC program names the next instruction of the
    decoded program; all F = stay at the current PC). The reply is a trace record: address field =
    PC, payload = the 37-byte register image (RX: the rr register file), then for each traced address (tw, in the order
    traced) the address (4 bytes, 8 when the header's address length is 8; as traced, a member's
    top bit set) and its `length` bytes of memory, then 4 unused bytes."""
    if head['address'] != 0xFFFFFFFFFFFFFFFF:
        board.pc = head['address'] & 0xFFFFFFFF
    size = 8 if head['alen'] == 8 else 4
    payload = board.image()
    if board.mcu == 'rx':     # RX: the register file as rr sends it, PC in row 19
        board.rx[19] = board.pc
        payload = struct.pack(board.order + '25I', *board.rx)
    for address, length in board.traces.items():
        mask = (1 << (size * 8 - 1)) - 1
        payload += address.to_bytes(size, 'big' if board.order == '>' else 'little')
        payload += board.read(address & mask, length)
    return STEP, payload + bytes(4)


def cmd_stop(board, head, payload):
    """st: stops the run; the reply is the break report for the PC the board has."""
    board.running = False
    return REPORT


REPORT = object()     # a handler's answer: reply with the break report
STEP = object()       # (STEP, payload): reply with address field = PC and this payload


def cmd_interrupt_machine_size(board, head, payload):
    """im: 002 declares it (number 27) but never sends it; its meaning is not known, so the
    board keeps the header address and payload it got and acknowledges."""
    board.registers['im'] = (head['address'], payload)
    return b''


COMMANDS = {
    'rr': (1, cmd_register_read),
    'rw': (2, cmd_register_write),
    'ss': (3, cmd_step),
    'mr': (5, cmd_memory_read),
    'mw': (6, cmd_memory_write),
    'mp': (7, cmd_memory_copy),
    'go': (8, cmd_go),
    'st': (9, cmd_stop),
    'wr': (11, cmd_memory_read),
    'br': (12, cmd_break_record),
    'bs': (13, cmd_break_state),
    'bd': (14, cmd_break_delete),
    'bc': (15, cmd_break_clear),
    'wb': (16, cmd_watch_break),
    'cs': (24, cmd_connect),
    'im': (27, cmd_interrupt_machine_size),
    'sp': (28, cmd_stack),
    'tw': (30, cmd_trace_watch),
}
ERROR = 0x17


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
            answer = b''
            if entry is None or entry[0] != head['no']:
                sys.stderr.write('board: unknown %s/%d\n' % (head['cmd'], head['no']))
                raw = raw[0:2] + bytes([ERROR]) + raw[3:]
            else:
                try:
                    answer = entry[1](board, head, payload)
                except (ValueError, IndexError, struct.error) as e:
                    sys.stderr.write('board: %s: %s\n' % (head['cmd'], e))
                    raw = raw[0:2] + bytes([ERROR]) + raw[3:]
            sys.stderr.write('board: %s/%d address %X count %d\n'
                             % (head['cmd'], head['no'], head['address'], head['count']))
            if head['cmd'] in ('br', 'bs', 'bd', 'bc'):
                sys.stderr.write('board: breaks %s\n' % ' '.join('%X:%s/%d/%d' % (
                    address, 'on' if b['enable'] else 'off', b['hit'], b['occurrence'])
                    for address, b in sorted(board.breaks.items())))
            if answer is REPORT:
                os.write(fd, board.report(raw, raw[2]))
            elif isinstance(answer, tuple) and answer[0] is STEP:
                os.write(fd, board.report(raw, raw[2], answer[1]))
            elif answer is not None:
                os.write(fd, board.reply(raw, answer))


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', required=True, help='pseudo-terminal end to open')
    parser.add_argument('--dump', help='file the memory hex dump is written to')
    parser.add_argument('--endian', choices=['big', 'little'], default='big')
    parser.add_argument('--mcu', choices=['h8', 'rx'], default='h8', help='register file the board keeps')
    args = parser.parse_args()

    board = Board(args.endian, args.dump, args.mcu)
    board.save()
    signal.signal(signal.SIGUSR1, lambda *a: board.save())
    signal.signal(signal.SIGTERM, lambda *a: (board.save(), sys.exit(0)))
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd, termios.TCSANOW)
    serve(board, fd)
    board.save()


if __name__ == '__main__':
    main()
