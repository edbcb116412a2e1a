#!/bin/sh
# Builds the stand-ins in stubs/ into stubs/bin/ (git-ignored). Run from anywhere.
set -e
cd "$(dirname "$0")"
mkdir -p bin

# Dongle + fingerprint device stand-in (DeviceStandIn.exe) and its pty ioctl shim (ptyshim.so).
gcc -shared -fPIC -O2 -Wall -o bin/ptyshim.so ptyshim/ptyshim.c -ldl
dotnet build -nologo -v q DeviceStandIn -o bin/DeviceStandIn
