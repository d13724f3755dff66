"""FTP server for the tests: python3 tests/ftpserver.py PORT ROOT

Serves ROOT on 127.0.0.1:PORT with a user jan/haslo with full rights, a read-only user
gosc/gosc and read-only anonymous access.
"""
import logging
import sys

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

port, root = int(sys.argv[1]), sys.argv[2]
auth = DummyAuthorizer()
auth.add_user("jan", "haslo", root, perm="elradfmwMT")
auth.add_user("gosc", "gosc", root, perm="elr")
auth.add_anonymous(root, perm="elr")
handler = FTPHandler
handler.authorizer = auth
logging.basicConfig(level=logging.WARNING)
FTPServer(("127.0.0.1", port), handler).serve_forever()
