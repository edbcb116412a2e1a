#!/bin/bash
# Builds the Linux stand-ins under stubs/ into stubs/bin/. Run after `dotnet build`
# (it also wires the stand-ins into the config next to each built NoPass.exe).
set -e
cd "$(dirname "$0")"
mkdir -p bin

# --- Windows API stand-in (user32/kernel32/shell32) and IEXPLORE.EXE ---
gcc -O2 -shared -fPIC -o bin/libwinapi.so winapi/winapi.c -ldl
gcc -O2 -o bin/IEXPLORE.EXE winapi/iexplore.c
gcc -O2 -shared -fPIC -o bin/libwinpath.so winpath/winpath.c -ldl
lib="$PWD/bin/libwinapi.so"
find .. -path ../stubs -prune -o -name NoPass.exe -path '*/bin/*' -print | while read -r exe; do
  cfg="$exe.config"
  [ -f "$cfg" ] || printf '<?xml version="1.0" encoding="utf-8"?>\n<configuration>\n</configuration>\n' > "$cfg"
  sed -i -e '/libwinapi\.so/d' -e '/<\/configuration>/d' "$cfg"
  { grep '<dllmap' winapi/NoPass.exe.config | sed "s#@LIB@#$lib#"; echo '</configuration>'; } >> "$cfg"
done

# --- Dongle + fingerprint device stand-in (DeviceStandIn.exe) and its pty ioctl shim (ptyshim.so) ---
gcc -shared -fPIC -O2 -Wall -o bin/ptyshim.so ptyshim/ptyshim.c -ldl
dotnet build -nologo -v q DeviceStandIn -o bin/DeviceStandIn
