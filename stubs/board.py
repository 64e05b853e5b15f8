#!/usr/bin/env python3
"""Stand-in for the Ameba board (boot ROM, flashloader, NOR or NAND flash, eFuse) used to run ImageTool without hardware.

It makes a pseudo-terminal, links its slave at --link and serves the wire format that ImageTool's XModem (UART) and
UBurn (USB) code speaks, so that code runs unchanged. A link path containing "ttyACM" is a USB board (run the program
under stubs/usbns.sh so it sees the port as the Realtek USB device), any other path a UART board. Open the port from
Mono with LD_PRELOAD=stubs/ptyshim.so (a pty refuses the modem-line ioctls).

    python3 stubs/board.py --link /dev/ttyUSB7 --flash /tmp/nor.bin [--flash-size 0x1000000] [--addr4] [--sr1 0x1C]
    python3 stubs/board.py --link /dev/ttyACM0 --nand --flash /tmp/nand.bin [--flash-size 0x8000000] [--bad-blocks 3,7]
                           [--nand-protect 0x38]
    common: [--efuse-logical FILE] [--efuse-physical FILE] [--regs FILE]

It prints "ready <link>" when serving; SIGTERM or SIGINT removes the link and ends it.
The board starts in the boot ROM; EOT there starts the flashloader (NEXTOP 2 or 3 goes back to the boot ROM).
--addr4 makes the UART flashloader take 4-byte flash offsets (LargeCapacityFlashSupport); over USB they are always 4.
STX frames to 0x08000000-0x0FFFFFFF go to the flash (over USB a NAND board takes page numbers), others to RAM; a
frame overwrites the flash bytes it covers.

State files (each change is written back at once; a missing file is created):
  --flash FILE           the flash as a raw image: NOR bytes from 0x08000000, or NAND pages of 2 KB (no spare area).
                         Created 0xFF-filled with --flash-size bytes (default 16 MB NOR, 128 MB NAND); an existing
                         file keeps its size. Without --flash the flash lives in memory.
  FILE.bad               NAND bad-block marks, one block number (64 pages of 2 KB) a line; --bad-blocks adds marks.
  --efuse-logical FILE   logical eFuse map, 1024 bytes (OTP_RMAP/OTP_WMAP); created 0xFF-filled.
  --efuse-physical FILE  physical eFuse map, 512 bytes (OTP_RRAW/OTP_WRAW); created 0xFF-filled. eFuse writes only
                         clear bits.
  --regs FILE            status/feature registers as "name=0xNN" lines (NOR: sr1 sr2 sr3, NAND: a0 b0 c0 d0 f0),
                         created with zeros; --sr1 / --nand-protect set the initial protection register. While a
                         block-protect bit is set (NOR sr1 & 0x3C, NAND a0 & 0x78) flash erase and program are ACKed
                         but change nothing.
"""
import argparse
import errno
import io
import os
import select
import signal
import struct
import sys
import termios
import time
import tty

STX, EOT, BAUDSET, ACK, NAK, ESC = 0x02, 0x04, 0x05, 0x06, 0x15, 0x1B
XM_ERASE, XM_READ, XM_RXSTS, XM_TXSTS, XM_CHKSM = 0x17, 0x20, 0x21, 0x26, 0x27
ERR, QUERY, NEXTOP = 0x80, 0x81, 0x82
DM_ERASE, DM_READ, DM_CHKBAD, DM_MKBAD, DM_RXSTS, DM_TXSTS, DM_CHKSM, DM_CHKBLK = range(0x83, 0x8B)
OTP_RRAW, OTP_WRAW, OTP_RMAP, OTP_WMAP = 0x56, 0x57, 0x60, 0x61
DEV_PARAM, DEV_PROTO, DEV_OVERRANGE, DEV_NAND_BAD_BLOCK = 3, 34, 36, 37
FLASH_BASE = 0x08000000
PAGES_PER_BLOCK = 64
NOR_SR = {0x05: 0, 0x35: 1, 0x15: 2}      # XM_RXSTS read command -> first register index
NOR_SR_WRITE = {0x01: 0, 0x31: 1, 0x11: 2}
NAND_REGS = {0xA0: 'a0', 0xB0: 'b0', 0xC0: 'c0', 0xD0: 'd0', 0xF0: 'f0'}
NAK_PERIOD, NAK_LIMIT = 0.2, 15.0


def u32(b, i, n=4):
    return int.from_bytes(b[i:i + n], 'little')


def sum8(b):
    return sum(b) & 0xFF


def sum32(b):
    """Sum of the little-endian 32-bit words; trailing 1-3 bytes add b[i] << (8 * i)"""
    n = len(b) // 4
    return (sum(struct.unpack_from('<%dI' % n, b)) + u32(b, 4 * n)) & 0xFFFFFFFF


def err(code):
    return bytes([ERR, code])


def open_image(path, size):
    """The file as a read/write stream, created 0xFF-filled with size bytes if missing (in memory without a path)"""
    if path is None:
        return io.BytesIO(b'\xff' * size)
    if not os.path.exists(path):
        with open(path, 'wb') as f:
            f.write(b'\xff' * size)
    return open(path, 'r+b')


def size_of(f):
    return f.seek(0, io.SEEK_END)


def read_at(f, off, n):
    f.seek(off)
    return f.read(n)


def write_at(f, off, data):
    f.seek(off)
    f.write(data)
    f.flush()


class Board:
    def __init__(self, args):
        self.usb = 'ttyACM' in args.link
        self.nand = args.nand
        self.page_size = 2048 if args.nand else 1024
        self.off_len = 4 if (self.usb or args.addr4) else 3
        self.flash = open_image(args.flash, args.flash_size or (0x8000000 if args.nand else 0x1000000))
        self.flash_size = size_of(self.flash)
        self.efuse = {OTP_RMAP: open_image(args.efuse_logical, 1024), OTP_RRAW: open_image(args.efuse_physical, 512)}
        self.bad_path = args.flash + '.bad' if args.flash and args.nand else None
        self.bad = set()
        if self.bad_path and os.path.exists(self.bad_path):
            self.bad = {int(x) for x in open(self.bad_path).read().split()}
        self.bad |= {int(x, 0) for x in args.bad_blocks.split(',') if x.strip()} if args.nand and args.bad_blocks else set()
        self.save_bad()
        self.regs_path = args.regs
        self.regs = dict.fromkeys(NAND_REGS.values() if args.nand else ('sr1', 'sr2', 'sr3'), 0)
        if args.regs and os.path.exists(args.regs):
            for line in open(args.regs):
                if '=' in line:
                    name, value = line.split('=', 1)
                    self.regs[name.strip()] = int(value, 0)
        if args.sr1 is not None and not args.nand:
            self.regs['sr1'] = args.sr1
        if args.nand_protect is not None and args.nand:
            self.regs['a0'] = args.nand_protect
        self.save_regs()
        self.floader = False      # False: boot ROM
        self.ram_frames = False   # RAM frames since the last EOT (a new flashloader)
        self.nak_until = 0        # UART flashloader start: NAK every 200 ms until a byte arrives
        self.nak_next = 0
        self.handlers = {
            BAUDSET: self.baudset, STX: self.stx, EOT: self.eot, ESC: lambda c: bytes([ACK]),
            XM_ERASE: self.xm_erase, XM_READ: self.xm_read, XM_CHKSM: self.xm_chksm,
            XM_RXSTS: self.xm_rxsts, XM_TXSTS: self.xm_txsts, QUERY: self.query, NEXTOP: self.nextop,
            OTP_RMAP: self.otp, OTP_WMAP: self.otp, OTP_RRAW: self.otp, OTP_WRAW: self.otp,
            DM_ERASE: self.dm_erase, DM_READ: self.dm_read, DM_CHKBAD: self.dm_chkbad, DM_MKBAD: self.dm_mkbad,
            DM_CHKBLK: self.dm_chkblk, DM_RXSTS: self.dm_rxsts, DM_TXSTS: self.dm_txsts, DM_CHKSM: self.dm_chksm}

    # State

    def save_bad(self):
        if self.bad_path:
            with open(self.bad_path, 'w') as f:
                f.write(''.join('%d\n' % b for b in sorted(self.bad)))

    def save_regs(self):
        if self.regs_path:
            with open(self.regs_path, 'w') as f:
                f.write(''.join('%s=0x%02X\n' % kv for kv in self.regs.items()))

    def protected(self):
        return (self.regs['a0'] & 0x78) if self.nand else (self.regs['sr1'] & 0x3C)

    def in_flash(self, off, n):
        return 0 <= off and off + n <= self.flash_size

    def bad_at(self, off):
        return self.nand and off // (self.page_size * PAGES_PER_BLOCK) in self.bad

    def program(self, off, data):
        if not self.protected():
            write_at(self.flash, off, data)

    # Framing

    def frame_size(self):
        if not self.usb:
            return 1024
        return self.page_size if self.floader else 2048

    def length(self, b):
        """Length of the command at the start of b; None: not known yet; 0: not a command"""
        op, a = b[0], self.off_len
        fixed = {STX: 8 + self.frame_size(), EOT: 1, ESC: 1, BAUDSET: 2, XM_ERASE: 5 + a, XM_READ: 1 + a,
                 XM_CHKSM: 5 + a, XM_RXSTS: 3, QUERY: 9, NEXTOP: 6, OTP_RRAW: 9, OTP_RMAP: 9, DM_ERASE: 6,
                 DM_READ: 5, DM_CHKBAD: 5, DM_MKBAD: 5, DM_CHKBLK: 5, DM_RXSTS: 3, DM_TXSTS: 4, DM_CHKSM: 13}
        if op in fixed:
            return fixed[op]
        if op == XM_TXSTS:
            return 3 + b[2] if len(b) >= 3 else None
        if op in (OTP_WRAW, OTP_WMAP):
            return 9 + u32(b, 5) if len(b) >= 9 else None
        return 0

    def handle(self, c):
        op = c[0]
        if not self.floader and op not in (BAUDSET, STX, EOT, ESC):
            return err(DEV_PROTO)
        if (op in (XM_RXSTS, XM_TXSTS) and self.nand) or (DM_ERASE <= op <= DM_CHKBLK and not self.nand):
            return err(DEV_PROTO)
        return self.handlers[op](c)

    # Boot ROM and flashloader

    def baudset(self, c):
        return bytes([NAK if self.floader and self.usb else ACK])

    def stx(self, c):
        if c[1] ^ c[2] != 0xFF or sum8(c[3:-1]) != c[-1]:
            return bytes([NAK])
        addr, data = u32(c, 3), c[7:-1]
        if not self.floader or (addr >> 27 != 1 and not (self.usb and self.nand)):
            self.ram_frames = True   # RAM (outside 0x08000000-0x0FFFFFFF): nothing reads it back
            return bytes([ACK])
        off = addr * self.page_size if self.usb and self.nand else addr - FLASH_BASE
        if not self.in_flash(off, len(data)):
            return err(DEV_OVERRANGE)
        if self.bad_at(off):
            return err(DEV_NAND_BAD_BLOCK)
        self.program(off, data)
        return bytes([ACK])

    def eot(self, c):
        if not self.floader or self.ram_frames:
            self.floader, self.ram_frames = True, False
            if not self.usb:
                now = time.monotonic()
                self.nak_next, self.nak_until = now + NAK_PERIOD, now + NAK_LIMIT
        return bytes([ACK])

    def nextop(self, c):
        if c[1] in (2, 3):
            self.floader = False
        return bytes([ACK])

    def query(self, c):
        info = bytearray(128)
        size, blocks = self.flash_size, self.flash_size // (self.page_size * PAGES_PER_BLOCK)
        mbit = size * 8 >> 20
        model = ('W25N%02dGV' % max(1, mbit >> 10)) if self.nand else ('W25Q%dJV' % mbit)
        struct.pack_into('<HHHBBH12s20s', info, 0, 0x8730, 0, 0x0100, int(self.nand), 0xEF,
                         0xAA21 if self.nand else 0x4000 | (size.bit_length() - 1),
                         b'Winbond'.ljust(12), model.encode().ljust(20))
        struct.pack_into('<IHIIBHBBI', info, 42, self.page_size, 64 if self.nand else 0, PAGES_PER_BLOCK, blocks, 1,
                         20 if self.nand else 0, 0, 1, size)
        return bytes([QUERY]) + info + bytes([sum8(info)])

    # NOR (XModem) commands: off = address - 0x08000000

    def xm_erase(self, c):
        off, size = u32(c, 1, self.off_len), u32(c, 1 + self.off_len) * 4096
        if not self.in_flash(off, size):
            return err(DEV_OVERRANGE)
        self.program(off, b'\xff' * size)
        return bytes([ACK])

    def xm_read(self, c):
        off = u32(c, 1, self.off_len)
        if not self.in_flash(off, 1024):
            return err(DEV_OVERRANGE)
        data = read_at(self.flash, off, 1024)
        return bytes([XM_READ]) + data + bytes([sum8(data)])

    def xm_chksm(self, c):
        off, size = u32(c, 1, self.off_len), u32(c, 1 + self.off_len)
        if not self.in_flash(off, size):
            return err(DEV_OVERRANGE)
        return bytes([XM_CHKSM]) + sum32(read_at(self.flash, off, size)).to_bytes(4, 'little')

    def xm_rxsts(self, c):
        if c[1] not in NOR_SR:
            return err(DEV_PARAM)
        values = [self.regs['sr1'], self.regs['sr2'], self.regs['sr3'], 0]
        return bytes([XM_RXSTS] + values[NOR_SR[c[1]]:][:c[2]])

    def xm_txsts(self, c):
        if c[1] not in NOR_SR_WRITE:
            return err(DEV_PARAM)
        for i, value in enumerate(c[3:3 + min(c[2], 3 - NOR_SR_WRITE[c[1]])]):
            self.regs['sr%d' % (NOR_SR_WRITE[c[1]] + i + 1)] = value
        self.save_regs()
        return bytes([ACK])

    # eFuse: OTP_RMAP/OTP_WMAP logical map, OTP_RRAW/OTP_WRAW physical map

    def otp(self, c):
        f = self.efuse[c[0] & ~1]
        addr, size = u32(c, 1), u32(c, 5)
        if addr + size > size_of(f):
            return err(DEV_OVERRANGE)
        old = read_at(f, addr, size)
        if c[0] in (OTP_RMAP, OTP_RRAW):
            return bytes([c[0]]) + old
        write_at(f, addr, bytes(o & v for o, v in zip(old, c[9:])))
        return bytes([ACK])

    # NAND (UBurn DM_*) commands: addresses are page numbers

    def page_check(self, c, i=1):
        page = u32(c, i)
        if not self.in_flash(page * self.page_size, self.page_size):
            return page, err(DEV_OVERRANGE)
        return page, None

    def dm_erase(self, c):
        page, e = self.page_check(c, 2)
        if e:
            return e
        block = page // PAGES_PER_BLOCK
        if block in self.bad and not c[1]:
            return err(DEV_NAND_BAD_BLOCK)
        if not self.protected():
            block_size = self.page_size * PAGES_PER_BLOCK
            write_at(self.flash, block * block_size, b'\xff' * block_size)
            self.bad.discard(block)
            self.save_bad()
        return bytes([ACK])

    def dm_read(self, c):
        page, e = self.page_check(c)
        if e or self.bad_at(page * self.page_size):
            return e or err(DEV_NAND_BAD_BLOCK)
        data = read_at(self.flash, page * self.page_size, self.page_size)
        return bytes([DM_READ]) + data + bytes([sum8(data)])

    def dm_chkbad(self, c):
        page, e = self.page_check(c)
        return e or bytes([DM_CHKBAD, int(self.bad_at(page * self.page_size))])

    def dm_mkbad(self, c):
        page, e = self.page_check(c)
        if e:
            return e
        self.bad.add(page // PAGES_PER_BLOCK)
        self.save_bad()
        return bytes([ACK])

    def dm_chkblk(self, c):
        page, e = self.page_check(c)
        return e or bytes([DM_CHKBLK, int(self.bad_at(page * self.page_size))]) + bytes(16)

    def dm_rxsts(self, c):
        if c[1] != 0x0F or c[2] not in NAND_REGS:
            return err(DEV_PARAM)
        return bytes([DM_RXSTS, self.regs[NAND_REGS[c[2]]]])

    def dm_txsts(self, c):
        if c[1] != 0x1F or c[2] not in NAND_REGS:
            return err(DEV_PARAM)
        self.regs[NAND_REGS[c[2]]] = c[3]
        self.save_regs()
        return bytes([ACK])

    def dm_chksm(self, c):
        page, end, count = u32(c, 1), u32(c, 5), u32(c, 9)
        total = 0
        while count and page < end and self.in_flash(page * self.page_size, self.page_size):
            if not self.bad_at(page * self.page_size):
                total += sum32(read_at(self.flash, page * self.page_size, self.page_size))
                count -= 1
            page += 1
        return bytes([DM_CHKSM]) + (total & 0xFFFFFFFF).to_bytes(4, 'little')

    # The serial line

    def serve(self, master):
        poller = select.poll()
        poller.register(master, select.POLLIN)
        buf, last, connected = b'', time.monotonic(), False
        while True:
            events = dict(poller.poll(50 if self.nak_until else 500)).get(master, 0)
            data = b''
            if events & select.POLLIN:
                try:
                    data = os.read(master, 65536)
                except OSError as e:
                    if e.errno != errno.EIO:
                        raise
            now = time.monotonic()
            if not data and events & select.POLLHUP:
                if connected:   # the program closed the port
                    termios.tcflush(master, termios.TCOFLUSH)
                    buf, connected = b'', False
                time.sleep(0.02)
                continue
            connected = True
            if data:
                buf, last, self.nak_until = buf + data, now, 0
            elif buf and now - last > 1.0:
                buf = b''   # a partial command that never completed
            if self.nak_until:
                if now >= self.nak_until:
                    self.nak_until = 0
                elif now >= self.nak_next:
                    os.write(master, bytes([NAK]))
                    self.nak_next = now + NAK_PERIOD
            while buf:
                n = self.length(buf)
                if n == 0:
                    reply, buf = err(DEV_PROTO), b''
                elif n is None or len(buf) < n:
                    break
                else:
                    reply, buf = self.handle(buf[:n]), buf[n:]
                while reply:   # one write; the loop only covers a short write
                    reply = reply[os.write(master, reply):]


def main():
    p = argparse.ArgumentParser(description=__doc__.split('\n')[0])
    p.add_argument('--link', required=True, help='path of the port, e.g. /dev/ttyUSB7 (UART) or /dev/ttyACM0 (USB)')
    p.add_argument('--flash', help='flash image file')
    p.add_argument('--flash-size', type=lambda s: int(s, 0), help='size of a new flash image in bytes')
    p.add_argument('--nand', action='store_true', help='NAND flash (default NOR)')
    p.add_argument('--addr4', action='store_true', help='UART flashloader takes 4-byte flash offsets')
    p.add_argument('--bad-blocks', help='NAND blocks to mark bad, e.g. 3,7')
    p.add_argument('--efuse-logical', help='logical eFuse map file (1024 bytes)')
    p.add_argument('--efuse-physical', help='physical eFuse map file (512 bytes)')
    p.add_argument('--regs', help='status/feature register file')
    p.add_argument('--sr1', type=lambda s: int(s, 0), help='initial NOR status register 1')
    p.add_argument('--nand-protect', type=lambda s: int(s, 0), help='initial NAND protection register (0xA0)')
    args = p.parse_args()

    board = Board(args)
    master, slave = os.openpty()
    tty.setraw(slave)
    name = os.ttyname(slave)
    os.close(slave)
    if os.path.islink(args.link):
        os.unlink(args.link)
    elif os.path.exists(args.link):
        sys.exit('board.py: %s exists and is not a link' % args.link)
    os.symlink(name, args.link)

    def stop(signum, frame):
        if os.path.islink(args.link) and os.readlink(args.link) == name:
            os.unlink(args.link)
        sys.exit(0)

    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print('ready', args.link, flush=True)
    board.serve(master)


if __name__ == '__main__':
    main()
