#!/usr/bin/env python3
"""Stand-in for SQL Server, for local runs and tests only: a small TDS server on 127.0.0.1 that keeps
its data in SQLite (python3 standard library only). It logs in any user without encryption, runs SQL
batches and sp_executesql RPCs with their parameters, begins/commits/rolls back transactions on TDS
transaction-manager requests, returns result sets (int, nvarchar, datetime, null) and rows-affected
counts, and reports SQL errors as TDS errors. It rewrites only the T-SQL forms that the project's SQL
uses and SQLite lacks (SELECT TOP 100 PERCENT, DELETE A FROM t A, UPDATE A SET .. FROM t A).

Usage: tds_sqlite.py PORT DBFILE [SCHEMA.sql]   (with SCHEMA.sql, DBFILE is made anew from it)"""
import datetime, os, re, socketserver, sqlite3, struct, sys

sqlite3.register_adapter(datetime.datetime, lambda d: d.isoformat(" "))
sqlite3.register_converter("DATETIME", lambda b: datetime.datetime.fromisoformat(b.decode()))

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
EPOCH = datetime.datetime(1900, 1, 1)
REWRITES = [
    (r"\bSELECT\s+TOP\s+100\s+PERCENT\b", "SELECT"),
    (r"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b", r"DELETE FROM \2 AS \1"),
    (r"\bUPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+)\s+\1\b", r"UPDATE \3 AS \1 SET \2"),
]


def b_varchar(text):
    data = text.encode("utf-16le")
    return bytes([len(data) // 2]) + data


def us_varchar(text):
    data = text.encode("utf-16le")
    return struct.pack("<H", len(data) // 2) + data


def token(kind, body):
    return bytes([kind]) + struct.pack("<H", len(body)) + body


def envchange(kind, new, old):
    return token(0xE3, bytes([kind]) + new + old)


def done(kind=0xFD, status=0, count=0):
    return struct.pack("<BHHQ", kind, status | (0x10 if count is not None else 0), 0, count or 0)


def error(message):
    body = struct.pack("<iBB", 50000, 1, 16) + us_varchar(message) + b_varchar("stand-in") + b_varchar("")
    return token(0xAA, body + struct.pack("<i", 1))


def column_kind(values):
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return "int" if all(-2**31 <= v < 2**31 for v in present) else "bigint"
    if present and all(isinstance(v, datetime.datetime) for v in present):
        return "datetime"
    return "nvarchar"


TYPE_INFO = {"int": b"\x26\x04", "bigint": b"\x26\x08", "datetime": b"\x6F\x08",
             "nvarchar": b"\xE7" + struct.pack("<H", 8000) + COLLATION}


def encode_value(kind, value):
    if kind == "nvarchar":
        if value is None:
            return b"\xFF\xFF"
        data = str(value).encode("utf-16le")
        return struct.pack("<H", len(data)) + data
    if value is None:
        return b"\x00"
    if kind == "datetime":
        delta = value - EPOCH
        return b"\x08" + struct.pack("<iI", delta.days, round((delta.seconds + delta.microseconds / 1e6) * 300))
    return b"\x04" + struct.pack("<i", value) if kind == "int" else b"\x08" + struct.pack("<q", value)


def result_set(cursor):
    rows = cursor.fetchall()
    names = [d[0] for d in cursor.description]
    kinds = [column_kind([r[i] for r in rows]) for i in range(len(names))]
    out = b"\x81" + struct.pack("<H", len(names))
    for name, kind in zip(names, kinds):
        out += struct.pack("<IH", 0, 0x0001) + TYPE_INFO[kind] + b_varchar(name)
    for row in rows:
        out += b"\xD1" + b"".join(encode_value(k, v) for k, v in zip(kinds, row))
    return out, len(rows)


def read_value(data, pos):
    """Reads one RPC parameter's TYPE_INFO and value; returns (value, next position)."""
    kind = data[pos]
    pos += 1
    if kind in (0x26, 0x68, 0x6F):  # INTN, BITN, DATETIMN
        size = data[pos + 1]
        raw, pos = data[pos + 2:pos + 2 + size], pos + 2 + size
        if not size:
            return None, pos
        if kind == 0x6F:
            days, ticks = struct.unpack("<iI", raw)
            return EPOCH + datetime.timedelta(days=days, seconds=ticks / 300), pos
        return int.from_bytes(raw, "little", signed=True), pos
    if kind in (0xE7, 0xEF, 0xA7, 0xAF):  # NVARCHAR, NCHAR, VARCHAR, CHAR
        maxlen = struct.unpack_from("<H", data, pos)[0]
        pos += 7
        codec = "utf-16le" if kind in (0xE7, 0xEF) else "latin-1"
        if maxlen == 0xFFFF:  # PLP chunks
            total = struct.unpack_from("<Q", data, pos)[0]
            pos += 8
            if total == 0xFFFFFFFFFFFFFFFF:
                return None, pos
            raw = b""
            while True:
                size = struct.unpack_from("<I", data, pos)[0]
                pos += 4
                if not size:
                    return raw.decode(codec), pos
                raw, pos = raw + data[pos:pos + size], pos + size
        size = struct.unpack_from("<H", data, pos)[0]
        if size == 0xFFFF:
            return None, pos + 2
        return data[pos + 2:pos + 2 + size].decode(codec), pos + 2 + size
    raise ValueError("parameter type 0x%02X is not supported by the stand-in" % kind)


def skip_headers(data):
    return struct.unpack_from("<I", data, 0)[0]


class Handler(socketserver.BaseRequestHandler):
    def setup(self):
        self.db = sqlite3.connect(self.server.path, isolation_level=None, timeout=30,
                                  detect_types=sqlite3.PARSE_DECLTYPES, check_same_thread=False)
        self.descriptor = 0

    def finish(self):
        self.db.close()

    def receive(self):
        data = b""
        while True:
            header = self.exact(8)
            if header is None:
                return None, None
            data += self.exact(struct.unpack(">H", header[2:4])[0] - 8)
            if header[1] & 0x01:
                return header[0], data

    def exact(self, size):
        data = b""
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, payload, kind=0x04):
        chunks = [payload[i:i + 4088] for i in range(0, len(payload), 4088)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            last = 1 if number == len(chunks) else 0
            self.request.sendall(struct.pack(">BBHHBB", kind, last, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def handle(self):
        while True:
            kind, data = self.receive()
            if kind is None:
                return
            if kind == 0x12:
                self.send(self.prelogin())
            elif kind == 0x10:
                self.send(self.login())
            elif kind == 0x01:
                sql = data[skip_headers(data):].decode("utf-16le")
                self.send(self.execute(sql, {}, 0xFD))
            elif kind == 0x03:
                self.send(self.rpc(data))
            elif kind == 0x0E:
                self.send(self.transaction(data))
            elif kind == 0x06:
                self.send(done(status=0x20, count=None))

    def prelogin(self):
        options = [(0x00, bytes([16, 0, 0, 0, 0, 0])), (0x01, b"\x02"), (0x02, b"\x00"),
                   (0x03, b"\x00\x00\x00\x00"), (0x04, b"\x00")]
        offset, table, body = len(options) * 5 + 1, b"", b""
        for option, value in options:
            table += struct.pack(">BHH", option, offset + len(body), len(value))
            body += value
        return table + b"\xFF" + body

    def login(self):
        ack = token(0xAD, b"\x01" + struct.pack(">I", 0x74000004) + b_varchar("SQL Server stand-in") + bytes([16, 0, 0, 0]))
        return (ack + envchange(1, b_varchar("wellaNex"), b_varchar("master"))
                + envchange(7, b"\x05" + COLLATION, b"\x00")
                + envchange(4, b_varchar("4096"), b_varchar("4096")) + done(count=None))

    def execute(self, sql, parameters, done_kind):
        try:
            cursor = self.db.execute(self.rewrite(sql), parameters)
            if cursor.description:
                rows, count = result_set(cursor)
                return rows + done(done_kind, count=count)
            return done(done_kind, count=max(cursor.rowcount, 0))
        except (sqlite3.Error, ValueError) as failure:
            return error(str(failure)) + done(done_kind, status=0x02, count=None)

    @staticmethod
    def rewrite(sql):
        for pattern, replacement in REWRITES:
            sql = re.sub(pattern, replacement, sql, flags=re.I | re.S)
        return sql

    def rpc(self, data):
        pos = skip_headers(data)
        if struct.unpack_from("<H", data, pos) != (0xFFFF,) or struct.unpack_from("<H", data, pos + 2)[0] != 10:
            return error("only sp_executesql is supported by the stand-in") + done(0xFE, status=0x02, count=None)
        pos += 6
        values = []  # the statement, its declarations, then the named parameters
        try:
            while pos < len(data) and data[pos] not in (0x80, 0xFF):
                name = data[pos + 1:pos + 1 + data[pos] * 2].decode("utf-16le")
                value, pos = read_value(data, pos + 2 + data[pos] * 2)
                values.append((name.lstrip("@"), value))
        except ValueError as failure:
            return error(str(failure)) + done(0xFE, status=0x02, count=None)
        return self.execute(values[0][1], dict(values[2:]), 0xFF) + b"\x79" + struct.pack("<i", 0) + done(0xFE, count=None)

    def transaction(self, data):
        request = struct.unpack_from("<H", data, skip_headers(data))[0]
        old = b"\x08" + struct.pack("<Q", self.descriptor)
        if request == 5:
            self.db.execute("BEGIN")
            self.descriptor += 1
            change = envchange(8, b"\x08" + struct.pack("<Q", self.descriptor), b"\x00")
        elif request in (7, 8):
            if self.db.in_transaction:
                self.db.execute("COMMIT" if request == 7 else "ROLLBACK")
            change = envchange(9 if request == 7 else 10, b"\x00", old)
        else:
            return error("transaction request %d is not supported by the stand-in" % request) + done(status=0x02, count=None)
        return change + done(count=None)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    port, path = int(sys.argv[1]), sys.argv[2]
    if len(sys.argv) > 3:
        if os.path.exists(path):
            os.remove(path)
        with open(sys.argv[3], encoding="utf-8") as schema, sqlite3.connect(path) as db:
            db.executescript(schema.read())
    server = Server(("127.0.0.1", port), Handler)
    server.path = path
    server.serve_forever()


if __name__ == "__main__":
    main()
