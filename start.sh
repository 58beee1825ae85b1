#!/bin/sh
# Starts DRATELOR with the USB emulator stand-in: socat gives the emulator a PTY at
# /tmp/dratelor-usb (the usb-device setting), then DRATELOR runs; socat stops when it exits.
REPO="$(cd "$(dirname "$0")" && pwd)"

dotnet build "$REPO/DRATELOR.sln" -v quiet -nologo || exit 1

socat PTY,link=/tmp/dratelor-usb,raw,echo=0 EXEC:"mono $REPO/stubs/emulator/bin/Debug/net48/emulator.exe" &
SOCAT_PID=$!

MONO_IOMAP=all mono "$REPO/DRATELOR/bin/Debug/net48/DRATELOR.exe"
STATUS=$?

kill $SOCAT_PID 2>/dev/null
wait $SOCAT_PID 2>/dev/null
exit $STATUS
