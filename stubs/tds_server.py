#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, for the tests of Util.SqlServerUtil.

A small TDS 7.2 server on 127.0.0.1 that does the real work on SQLite: it answers prelogin
without encryption, accepts any SQL Server login, reports version 9.00.1399 (SQL Server 2005),
runs each SQL batch on a SQLite file per database, returns result sets (integer, float, text and
null columns), row counts and SQL errors, and handles the transaction requests of SqlTransaction.
Only what Mono's System.Data.SqlClient needs for SqlServerUtil; not a SQL Server.

Usage: python3 stubs/tds_server.py PORT [DATA_DIR]
"""
import os
import re
import socketserver
import sqlite3
import struct
import sys
import tempfile

PACKET_SIZE = 4096
SQL_BATCH, PRELOGIN, LOGIN7, ATTENTION, TRANSACTION_MANAGER, REPLY = 0x01, 0x12, 0x10, 0x06, 0x0E, 0x04
DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x01, 0x02, 0x10, 0x20
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS
TDS_VERSION = 0x72090002  # TDS 7.2, SQL Server 2005
SERVER_VERSION = (9, 0, 1399)


def b_varchar(text):
    data = text.encode('utf-16-le')
    return bytes([len(text)]) + data


def us_varchar(text):
    return struct.pack('<H', len(text)) + text.encode('utf-16-le')


def env_change(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def done(status=0, count=None):
    if count is not None and count >= 0:
        status |= DONE_COUNT
    return b'\xFD' + struct.pack('<HHQ', status, 0, max(count or 0, 0))


def error(message, number=50000, severity=16):
    body = struct.pack('<iBB', number, 1, severity) + us_varchar(message)
    body += b_varchar('tds_server') + b_varchar('') + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(body)) + body


def column_kind(values):
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return 'int'
    if present and all(isinstance(v, (int, float)) for v in present):
        return 'float'
    return 'text'


def result_set(names, rows):
    kinds = [column_kind([row[i] for row in rows]) for i in range(len(names))]
    out = b'\x81' + struct.pack('<H', len(names))
    for name, kind in zip(names, kinds):
        out += struct.pack('<IH', 0, 0x0001)
        if kind == 'int':
            out += b'\x26\x08'
        elif kind == 'float':
            out += b'\x6D\x08'
        else:
            out += b'\xE7' + struct.pack('<H', 8000) + COLLATION
        out += b_varchar(name)
    for row in rows:
        out += b'\xD1'
        for value, kind in zip(row, kinds):
            if kind == 'text':
                if value is None:
                    out += b'\xFF\xFF'
                else:
                    data = str(value).encode('utf-16-le')
                    out += struct.pack('<H', len(data)) + data
            elif value is None:
                out += b'\x00'
            elif kind == 'int':
                out += b'\x08' + struct.pack('<q', value)
            else:
                out += b'\x08' + struct.pack('<d', float(value))
    return out


def statements(sql):
    """Splits a batch into complete SQLite statements."""
    current = ''
    for part in sql.split(';'):
        current += part + ';'
        if sqlite3.complete_statement(current):
            if current.strip(' \t\r\n;'):
                yield current
            current = ''
    if current.strip(' \t\r\n;'):
        yield current


class Session(socketserver.BaseRequestHandler):

    def setup(self):
        self.packet_id = 0
        self.database = None

    def receive(self):
        kind, payload = None, b''
        while True:
            header = self.read(8)
            if header is None:
                return None, None
            kind, status, length = header[0], header[1], struct.unpack('>H', header[2:4])[0]
            body = self.read(length - 8)
            if body is None:
                return None, None
            payload += body
            if status & 0x01:
                return kind, payload

    def read(self, count):
        data = b''
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, payload):
        step = PACKET_SIZE - 8
        chunks = [payload[i:i + step] for i in range(0, len(payload), step)] or [b'']
        for number, chunk in enumerate(chunks):
            last = 1 if number == len(chunks) - 1 else 0
            self.packet_id = (self.packet_id + 1) % 256
            header = struct.pack('>BBHHBB', REPLY, last, len(chunk) + 8, 0, self.packet_id, 0)
            self.request.sendall(header + chunk)

    def handle(self):
        while True:
            kind, payload = self.receive()
            if kind is None:
                break
            if kind == PRELOGIN:
                self.send(self.prelogin())
            elif kind == LOGIN7:
                self.send(self.login(payload))
            elif kind == SQL_BATCH:
                self.send(self.batch(payload))
            elif kind == TRANSACTION_MANAGER:
                self.send(self.transaction(payload))
            elif kind == ATTENTION:
                self.send(done(DONE_ATTN))
        if self.database is not None:
            self.database.close()

    def prelogin(self):
        options = [(0, struct.pack('>BBHH', SERVER_VERSION[0], SERVER_VERSION[1], SERVER_VERSION[2], 0)),
                   (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        offset = len(options) * 5 + 1
        head, data = b'', b''
        for token, value in options:
            head += struct.pack('>BHH', token, offset + len(data), len(value))
            data += value
        return head + b'\xFF' + data

    def login(self, payload):
        offset, length = struct.unpack('<HH', payload[68:72])
        name = payload[offset:offset + length * 2].decode('utf-16-le') or 'master'
        self.database = sqlite3.connect(os.path.join(self.server.data_dir, name + '.sqlite'),
                                        isolation_level=None, timeout=10)
        program = 'Microsoft SQL Server'
        ack = bytes([1]) + struct.pack('>I', TDS_VERSION) + b_varchar(program)
        ack += bytes([SERVER_VERSION[0], SERVER_VERSION[1], SERVER_VERSION[2] >> 8, SERVER_VERSION[2] & 0xFF])
        return (env_change(1, b_varchar(name), b_varchar('master'))
                + env_change(7, bytes([len(COLLATION)]) + COLLATION, b'\x00')
                + env_change(4, b_varchar(str(PACKET_SIZE)), b_varchar(str(PACKET_SIZE)))
                + b'\xAD' + struct.pack('<H', len(ack)) + ack + done())

    def batch(self, payload):
        skip = struct.unpack('<I', payload[:4])[0]
        sql = re.sub(r'@@identity', 'last_insert_rowid()', payload[skip:].decode('utf-16-le'), flags=re.I)
        out = b''
        try:
            for statement in statements(sql):
                cursor = self.database.execute(statement)
                if cursor.description is not None:
                    rows = cursor.fetchall()
                    out += result_set([column[0] for column in cursor.description], rows)
                    out += done(DONE_MORE, len(rows))
                else:
                    out += done(DONE_MORE, cursor.rowcount)
        except sqlite3.Error as failure:
            return out + error(str(failure)) + done(DONE_ERROR)
        return out + done()

    def transaction(self, payload):
        skip = struct.unpack('<I', payload[:4])[0]
        request = struct.unpack('<H', payload[skip:skip + 2])[0]
        descriptor = bytes([8]) + struct.pack('<Q', id(self) & 0xFFFFFFFF)
        try:
            if request == 5:
                self.database.execute('BEGIN')
                change = env_change(8, descriptor, b'\x00')
            elif request == 7:
                self.database.execute('COMMIT')
                change = env_change(9, b'\x00', descriptor)
            elif request == 8:
                self.database.execute('ROLLBACK')
                change = env_change(10, b'\x00', descriptor)
            else:
                return error('Transaction request %d is not supported' % request) + done(DONE_ERROR)
        except sqlite3.Error as failure:
            return error(str(failure)) + done(DONE_ERROR)
        return change + done()


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    port = int(sys.argv[1])
    server = Server(('127.0.0.1', port), Session)
    server.data_dir = sys.argv[2] if len(sys.argv) > 2 else tempfile.mkdtemp(prefix='tds_server')
    print('listening on 127.0.0.1,%d' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
