#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server: speaks just enough TDS 7.x for Mono's managed
System.Data.SqlClient, and runs each statement on one SQLite file.

Usage: python3 tds_server.py [--port 1433] [--schema PATH] DBFILE

Listens on 127.0.0.1 only. No encryption, no sign-in check; every catalog name maps
to DBFILE, which is created from the schema if missing. T-SQL is lightly rewritten
for SQLite (see translate()). Results come back as bigint, float or nvarchar columns.
"""
import argparse
import datetime
import os
import re
import signal
import socket
import sqlite3
import struct
import sys
import threading

# TDS packet types
BATCH, RPC, REPLY, ATTENTION, LOGIN7, PRELOGIN = 1, 3, 4, 6, 16, 18
# Tokens
COLMETADATA, ROW, ERROR, LOGINACK, ENVCHANGE, RETURNSTATUS = 0x81, 0xD1, 0xAA, 0xAD, 0xE3, 0x79
DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
# DONE status bits
MORE, DERROR, COUNT, ATTN = 0x01, 0x02, 0x10, 0x20
# Column types we send
INTN, FLTN, NVARCHAR = 0x26, 0x6D, 0xE7
COLLATION = bytes.fromhex('0904d00034')  # SQL_Latin1_General_CP1_CI_AS
CMD_CODES = {'select': 0xC1, 'insert': 0xC3, 'delete': 0xC4, 'update': 0xC5}


class RequestError(Exception):
    """A request the stand-in cannot read or does not support."""


# ---------------------------------------------------------------- T-SQL -> SQLite

LITERAL = re.compile(r"'(?:[^']|'')*'|--[^\n]*|/\*.*?\*/", re.S)
DB_PREFIX = re.compile(r"(?:\[\w+\]\.|\b\w+\.)?(?:\[dbo\]|\bdbo)\.", re.I)
ISNULL = re.compile(r"\bisnull(?=\s*\()", re.I)
N_PREFIX = re.compile(r"\bN(?=\x00)")
# a number glued to the next word ("5order" -> "5 order"), not inside names, hex or 1e5
GLUED = re.compile(r"(?<![\w@$.\[])(\d+(?:\.\d+)?)(?![eE][+-]?\d)(?=[A-Za-z_])(?!x[0-9A-Fa-f])")
TOP = re.compile(r"\b(select\s+(?:distinct\s+)?)top\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*", re.I)


def translate(sql):
    """Rewrite a T-SQL batch into a list of SQLite statements.
    String literals and comments are set aside first, so they are never rewritten."""
    saved = []

    def hide(m):
        saved.append(m.group(0))
        return '\x00%d\x00' % (len(saved) - 1)

    code = LITERAL.sub(hide, sql)
    code = DB_PREFIX.sub('', code)
    code = ISNULL.sub('ifnull', code)  # SQLite parses ISNULL as an operator
    code = N_PREFIX.sub('', code)
    code = GLUED.sub(r'\1 ', code)
    out = []
    for stmt in code.split(';'):
        stmt = fix_top(stmt.strip())
        stmt = re.sub('\x00(\\d+)\x00', lambda m: saved[int(m.group(1))], stmt)
        if stmt:
            out.append(stmt)
    return out


def fix_top(stmt):
    """TOP n: dropped inside subqueries (SQLite takes the first row of a scalar
    subquery); at the outer level dropped and LIMIT n appended to the statement."""
    limit = None
    while True:
        m = TOP.search(stmt)
        if not m:
            break
        if stmt[:m.start()].count('(') == stmt[:m.start()].count(')'):
            limit = m.group(2) or m.group(3)
        stmt = stmt[:m.start()] + m.group(1) + stmt[m.end():]
    return stmt + ' LIMIT ' + limit if limit else stmt


# ---------------------------------------------------------------- reading requests

class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        if self.pos + n > len(self.data):
            raise RequestError('truncated request')
        b = self.data[self.pos:self.pos + n]
        self.pos += n
        return b

    def unpack(self, fmt):
        return struct.unpack('<' + fmt, self.take(struct.calcsize('<' + fmt)))[0]

    def plp(self):
        """Partially length-prefixed value (the MAX types); None for NULL."""
        if self.unpack('Q') == 0xFFFFFFFFFFFFFFFF:
            return None
        chunks = []
        while True:
            n = self.unpack('I')
            if n == 0:
                return b''.join(chunks)
            chunks.append(self.take(n))

    def skip_all_headers(self):
        self.take(self.unpack('I') - 4)


EPOCH_1900 = datetime.datetime(1900, 1, 1)
EPOCH_0001 = datetime.datetime(1, 1, 1)
FIXED_INTS = {0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x7F: 8}  # TINYINT BIT SMALLINT INT BIGINT


def fmt_datetime(d):
    return d.strftime('%Y-%m-%d %H:%M:%S') + ('.%03d' % (d.microsecond // 1000) if d.microsecond else '')


def read_param(r):
    """One RPC parameter: returns (name, value) with the value as a Python/SQLite value."""
    name = r.take(r.unpack('B') * 2).decode('utf-16-le')
    r.unpack('B')  # status flags (output parameters are not supported)
    t = r.unpack('B')
    if t in (0xE7, 0xEF, 0xA7, 0xAF):  # NVARCHAR NCHAR VARCHAR CHAR
        maxlen = r.unpack('H')
        r.take(5)  # collation
        if maxlen == 0xFFFF:
            raw = r.plp()
        else:
            n = r.unpack('H')
            raw = None if n == 0xFFFF else r.take(n)
        return name, None if raw is None else raw.decode('utf-16-le' if t in (0xE7, 0xEF) else 'cp1252')
    if t in FIXED_INTS:
        return name, int.from_bytes(r.take(FIXED_INTS[t]), 'little', signed=t != 0x30)
    # type info: DECIMALN/NUMERICN length, precision, scale; DATETIME2N scale;
    # INTN/BITN/FLTN/DATETIMEN length; DATEN nothing
    info = r.take(3 if t in (0x6A, 0x6C) else 0 if t == 0x28 else 1)
    scale = info[-1] if info else 0
    n = r.unpack('B')
    if n == 0:
        return name, None
    raw = r.take(n)
    if t in (0x26, 0x68):  # INTN BITN
        return name, int.from_bytes(raw, 'little', signed=n > 1)
    if t == 0x6D:  # FLTN
        return name, struct.unpack('<d' if n == 8 else '<f', raw)[0]
    if t in (0x6A, 0x6C):
        value = int.from_bytes(raw[1:], 'little') * (1 if raw[0] else -1)
        return name, value if scale == 0 else value / 10 ** scale
    if t == 0x6F:  # DATETIMEN: days since 1900 + 1/300 s ticks, or smalldatetime
        if n == 8:
            days, ticks = struct.unpack('<iI', raw)
            d = EPOCH_1900 + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
        else:
            days, minutes = struct.unpack('<HH', raw)
            d = EPOCH_1900 + datetime.timedelta(days=days, minutes=minutes)
        return name, fmt_datetime(d)
    if t in (0x28, 0x2A):  # DATEN, DATETIME2N: time in 10^-scale s units, then 3-byte date
        units = int.from_bytes(raw[:-3], 'little')
        d = EPOCH_0001 + datetime.timedelta(days=int.from_bytes(raw[-3:], 'little'),
                                            microseconds=units * 10 ** 6 // 10 ** scale)
        return name, d.strftime('%Y-%m-%d') if t == 0x28 else fmt_datetime(d)
    raise RequestError('parameter type 0x%02X is not supported by the stand-in' % t)


class Params(dict):
    """Parameter values by name without '@'; T-SQL names are case-insensitive."""
    def __missing__(self, key):
        if key.lower() != key:
            return self[key.lower()]
        raise KeyError(key)


def parse_rpc(data):
    """sp_executesql only: returns (sql text, Params)."""
    r = Reader(data)
    r.skip_all_headers()
    n = r.unpack('H')
    proc = r.unpack('H') if n == 0xFFFF else r.take(n * 2).decode('utf-16-le')
    if proc not in (10, 'sp_executesql'):
        raise RequestError('only sp_executesql is supported by the stand-in, got %s' % proc)
    r.unpack('H')  # option flags
    _, sql = read_param(r)
    params = Params()
    if r.pos < len(data):
        read_param(r)  # parameter definitions, e.g. "@idlote nvarchar(1)"
    while r.pos < len(data):
        name, value = read_param(r)
        params[name.lstrip('@').lower()] = value
    return sql, params


# ---------------------------------------------------------------- building replies

def bvarchar(s):
    b = s.encode('utf-16-le')
    return bytes([len(b) // 2]) + b


def usvarchar(s):
    b = s.encode('utf-16-le')
    return struct.pack('<H', len(b) // 2) + b


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(kind, status, cmd=0, count=0):
    return struct.pack('<BHHQ', kind, status, cmd, count)


def error(msg):
    body = struct.pack('<iBB', 50000, 1, 16) + usvarchar(msg[:4000]) + bvarchar('') + bvarchar('') + struct.pack('<i', 1)
    return token(ERROR, body)


def result_set(description, rows):
    """COLMETADATA + ROWs. Each column's type comes from its values:
    all int -> bigint, int/float -> float, else nvarchar (text of the value)."""
    kinds = []
    for i in range(len(description)):
        vals = [row[i] for row in rows if row[i] is not None]
        if vals and all(type(v) is int for v in vals):
            kinds.append(INTN)
        elif vals and all(type(v) in (int, float) for v in vals):
            kinds.append(FLTN)
        else:
            big = any(len(str(v).encode('utf-16-le')) > 8000 for v in vals)
            kinds.append('max' if big else NVARCHAR)
    meta = struct.pack('<H', len(description))
    for (name, *_), kind in zip(description, kinds):
        meta += struct.pack('<IH', 0, 0x0001)  # user type, flags: nullable
        if kind in (INTN, FLTN):
            meta += bytes([kind, 8])
        else:
            meta += bytes([NVARCHAR]) + struct.pack('<H', 0xFFFF if kind == 'max' else 8000) + COLLATION
        meta += bvarchar(name[:128])
    out = [bytes([COLMETADATA]), meta]
    for row in rows:
        out.append(bytes([ROW]))
        for v, kind in zip(row, kinds):
            if kind == INTN:
                out.append(b'\x00' if v is None else struct.pack('<Bq', 8, v))
            elif kind == FLTN:
                out.append(b'\x00' if v is None else struct.pack('<Bd', 8, v))
            elif v is None:
                out.append(b'\xff\xff' if kind == NVARCHAR else b'\xff' * 8)
            else:
                b = str(v).encode('utf-16-le')
                if kind == NVARCHAR:
                    out.append(struct.pack('<H', len(b)) + b)
                else:  # PLP: total length, one chunk, terminator
                    out.append(struct.pack('<QI', len(b), len(b)) + b + struct.pack('<I', 0))
    return b''.join(out)


# ---------------------------------------------------------------- one client connection

class Session(threading.Thread):
    def __init__(self, sock, dbfile):
        super().__init__(daemon=True)
        self.sock, self.dbfile, self.packet_size = sock, dbfile, 4096

    def recv(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.sock.recv(n - len(buf))
            if not chunk:
                raise ConnectionError('client closed')
            buf += chunk
        return buf

    def read_message(self):
        """One request, joined from its packets (the last has the EOM bit)."""
        data, first_status = b'', None
        while True:
            kind, status, length = struct.unpack('>BBH4x', self.recv(8))
            data += self.recv(length - 8)
            first_status = status if first_status is None else first_status
            if status & 0x01:
                return kind, first_status, data

    def send(self, data):
        step, packets = self.packet_size - 8, []
        for i in range(0, max(len(data), 1), step):
            chunk, last = data[i:i + step], i + step >= len(data)
            packets.append(struct.pack('>BBHHBB', REPLY, 1 if last else 0, len(chunk) + 8, 0,
                                       (len(packets) + 1) % 256, 0) + chunk)
        self.sock.sendall(b''.join(packets))

    def run(self):
        # autocommit, so other connections see each write at once; wait up to 30 s for locks
        self.db = sqlite3.connect(self.dbfile, isolation_level=None, timeout=30)
        self.db.create_function('getdate', 0, lambda: datetime.datetime.now().strftime('%Y-%m-%d %H:%M:%S'))
        try:
            while True:
                kind, status, data = self.read_message()
                if status & 0x18 and self.db.in_transaction:  # reset connection: drop open transaction
                    self.db.rollback()
                if kind == PRELOGIN:
                    self.send(self.prelogin())
                elif kind == LOGIN7:
                    self.send(self.login(data))
                elif kind == BATCH:
                    self.send(self.batch(data))
                elif kind == RPC:
                    self.send(self.rpc(data))
                elif kind == ATTENTION:
                    self.send(done(DONE, ATTN))
                else:
                    self.send(error('TDS packet type %d is not supported by the stand-in' % kind)
                              + done(DONE, DERROR))
        except (ConnectionError, OSError):
            pass
        finally:
            self.sock.close()
            self.db.close()

    def prelogin(self):
        # options: VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS = off
        options = [(0, bytes([13, 0, 0x13, 0x88, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        head, body, offset = b'', b'', 5 * len(options) + 1
        for opt, value in options:
            head += struct.pack('>BHH', opt, offset + len(body), len(value))
            body += value
        return head + b'\xff' + body

    def login(self, data):
        version, packet_size = struct.unpack_from('<II', data, 4)
        offset, length = struct.unpack_from('<HH', data, 68)
        database = data[offset:offset + 2 * length].decode('utf-16-le') or 'master'
        self.packet_size = max(512, min(packet_size, 32767))
        ack = b'\x01' + struct.pack('>I', version) + bvarchar('Microsoft SQL Server') + bytes([13, 0, 0x13, 0x88])
        return (token(ENVCHANGE, b'\x01' + bvarchar(database) + bvarchar('master'))
                + token(ENVCHANGE, b'\x07\x05' + COLLATION + b'\x00')
                + token(ENVCHANGE, b'\x04' + bvarchar(str(self.packet_size)) + bvarchar('4096'))
                + token(LOGINACK, ack)
                + done(DONE, 0))

    def batch(self, data):
        r = Reader(data)
        r.skip_all_headers()
        return self.execute(data[r.pos:].decode('utf-16-le'), {}, False)

    def rpc(self, data):
        try:
            sql, params = parse_rpc(data)
        except Exception as e:
            return error(str(e)) + done(DONEPROC, DERROR)
        return self.execute(sql, params, True)

    def execute(self, sql, params, in_proc):
        """Run each statement; for an RPC wrap the results as sp_executesql does."""
        out = []
        stmts = translate(sql)
        kind = DONEINPROC if in_proc else DONE
        for i, stmt in enumerate(stmts):
            more = MORE if in_proc or i < len(stmts) - 1 else 0
            try:
                cur = self.db.execute(stmt, params)
                if cur.description is not None:
                    rows = cur.fetchall()
                    out.append(result_set(cur.description, rows))
                    out.append(done(kind, more | COUNT, CMD_CODES['select'], len(rows)))
                else:
                    cmd = CMD_CODES.get(stmt.split(None, 1)[0].lower(), 0)
                    count = cur.rowcount
                    out.append(done(kind, more | (COUNT if count >= 0 else 0), cmd, max(count, 0)))
            except Exception as e:  # sqlite errors, bad parameter values...
                out.append(error(str(e)))
                out.append(done(DONEPROC if in_proc else DONE, DERROR))
                return b''.join(out)
        if in_proc:
            out.append(struct.pack('<Bi', RETURNSTATUS, 0) + done(DONEPROC, 0))
        elif not stmts:
            out.append(done(DONE, 0))
        return b''.join(out)


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description=__doc__.split('\n\n')[0])
    ap.add_argument('--port', type=int, default=1433, help='TCP port on 127.0.0.1 (default 1433)')
    ap.add_argument('--schema', default=os.path.join(here, '..', '..', 'db', 'schema.sql'),
                    help='SQL script that creates DBFILE when it does not exist')
    ap.add_argument('dbfile', metavar='DBFILE', help='the SQLite file behind every catalog')
    args = ap.parse_args()
    if not os.path.exists(args.dbfile):
        with open(args.schema, encoding='utf-8') as f:
            schema = f.read()
        db = sqlite3.connect(args.dbfile)
        db.executescript(schema)
        db.close()
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind(('127.0.0.1', args.port))
    srv.listen(16)
    print('listening on 127.0.0.1:%d' % args.port, flush=True)
    try:
        while True:
            conn, _ = srv.accept()
            Session(conn, args.dbfile).start()
    except KeyboardInterrupt:
        pass
    finally:
        srv.close()


if __name__ == '__main__':
    main()
