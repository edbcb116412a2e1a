#!/bin/bash
# Start command: builds what is missing, starts the device stand-in, then the program on this
# display (under Xvfb when there is none). Arguments go to the stand-in (device names, --button).
# Lines typed here go to the stand-in: finger match|wrong|none, button, battery <mV>, firmware <version>, state.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
out=src/bin/Debug/net48
[ -f $out/NoPass.exe ] || dotnet build -v q --nologo src/NoPass.csproj
[ -f stubs/bin/ptyshim.so ] && [ -f stubs/bin/libwinpath.so ] && [ -f stubs/bin/DeviceStandIn/DeviceStandIn.exe ] \
  && grep -q libwinapi $out/NoPass.exe.config || bash stubs/build.sh
pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
if [ -z "$DISPLAY" ]; then
  d=99; while [ -e /tmp/.X11-unix/X$d ]; do d=$((d + 1)); done
  Xvfb :$d -screen 0 1280x1024x24 >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:$d
  echo "no display: running on Xvfb $DISPLAY (screenshot: xwd -root -display $DISPLAY | convert xwd:- shot.png)"
  sleep 1
fi
log=$(mktemp); fifo=$(mktemp -u); mkfifo "$fifo"; exec 3<>"$fifo"; rm "$fifo"
mono stubs/bin/DeviceStandIn/DeviceStandIn.exe "$@" <&3 >"$log" 2>&1 & pids+=($!)
until grep -q ' -> ' "$log"; do kill -0 ${pids[-1]} || { cat "$log"; exit 1; }; sleep 0.2; done
tail -f "$log" & pids+=($!)
# MONO_XSYNC: drawing done from the device's callbacks reaches the X server at once, not
# with the next mouse or key event.
(cd $out && MONO_XSYNC=1 MONO_IOMAP=all LD_PRELOAD="$root/stubs/bin/ptyshim.so $root/stubs/bin/libwinpath.so" PATH="$root/stubs/bin:$PATH" \
  exec mono NoPass.exe) & np=$!
while kill -0 $np 2>/dev/null; do
  rc=0; IFS= read -r -t 1 line || rc=$?
  if [ $rc -eq 0 ]; then echo "$line" >&3; elif [ $rc -le 128 ]; then wait $np || true; fi
done
