#!/usr/bin/python3
# Stand-in for the SMTP server: aiosmtpd on 127.0.0.1 that keeps every message as a .eml file in a folder.
# Usage: /usr/bin/python3 smtp_server.py PORT FOLDER
import os, sys, time
from aiosmtpd.controller import Controller


class KeepMessages:
    def __init__(self, folder):
        self.folder = folder
        os.makedirs(folder, exist_ok=True)

    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(self.folder, '%d.eml' % time.time_ns())
        with open(name + '.tmp', 'wb') as f:
            f.write(envelope.original_content)
        os.rename(name + '.tmp', name)
        return '250 OK'


if __name__ == '__main__':
    controller = Controller(KeepMessages(sys.argv[2]), hostname='127.0.0.1', port=int(sys.argv[1]))
    controller.start()
    print('listening', flush=True)
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        controller.stop()
