# Stand-in for the scale's bridge program (Principal.procesoBascula): sends weight datagrams, as
# lib/LeerBascula reads them, to a UDP port on this machine a few times a second until stopped.
# Each datagram is "basculaid,peso" when a basculaid is given, else "peso".
# Usage: python3 bascula.py PUERTO PESO [BASCULAID]   e.g. python3 bascula.py 9000 1.250 1
# Without arguments it only prints this usage (so the start command's loop over stubs/*.py skips it).
import socket, sys, time

if len(sys.argv) < 3:
    sys.exit("uso: python3 bascula.py PUERTO PESO [BASCULAID]")
destino = ("127.0.0.1", int(sys.argv[1]))
datos = ((sys.argv[3] + "," if len(sys.argv) > 3 else "") + sys.argv[2]).encode("ascii")
s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
while True:
    s.sendto(datos, destino)
    time.sleep(0.25)
