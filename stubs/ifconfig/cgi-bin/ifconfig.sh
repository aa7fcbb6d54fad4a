#!/usr/bin/env python3
# Stand-in for the scanner's /cgi-bin/ifconfig.sh page, served by `python3 -m http.server --cgi 80`
# from stubs/ifconfig. It answers for the simulated scanner whose ip (scanner.ini) is the address
# the request was sent to, from that scanner's config/network file (the file ScannerSettings
# uploads): "configuration type: DHCP" for USE_DHCP=YES, else a static eth0 block with its Mask.
import os, socket, sys

scanners = os.environ.get("SPK_SCANNERS_DIR") or os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "..", "scanners")
address = socket.socket(fileno=os.dup(0)).getsockname()[0]


def settings(text):
    pairs = (line.split("=", 1) for line in text.splitlines() if "=" in line)
    return {key.strip().lower(): value.strip() for key, value in pairs}


def read(path):
    try:
        with open(path) as f:
            return f.read()
    except OSError:
        return ""


network = None
for name in sorted(os.listdir(scanners)):
    if settings(read(os.path.join(scanners, name, "scanner.ini"))).get("ip") == address:
        network = settings(read(os.path.join(scanners, name, "config", "network")))
        break

sys.stdout.write("Content-Type: text/plain\r\n\r\n")
if network is None:
    sys.stdout.write("no scanner at %s\n" % address)
elif network.get("use_dhcp", "").upper() == "YES":
    sys.stdout.write("configuration type: DHCP\n")
else:
    sys.stdout.write("configuration type: static\n\n")
    sys.stdout.write("eth0      Link encap:Ethernet\n")
    sys.stdout.write("          inet addr:%s  Mask:%s\n\n" % (network.get("ip_address", ""), network.get("netmask", "")))
    sys.stdout.write("lo        Link encap:Local Loopback\n")
    sys.stdout.write("          inet addr:127.0.0.1  Mask:255.0.0.0\n")
