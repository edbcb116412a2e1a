#!/bin/bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono (on Xvfb when
# there is no display). Prints "N passed, N failed" and exits non-zero when a test fails.
set -e
cd "$(dirname "$0")/.."
dotnet build -v q --nologo src/NoPass.csproj
dotnet build -v q --nologo tests/NoPass.Tests/NoPass.Tests.csproj
bash stubs/build.sh
if [ -z "$DISPLAY" ]; then
  d=97; while [ -e /tmp/.X11-unix/X$d ]; do d=$((d + 1)); done
  Xvfb :$d -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb 2>/dev/null' EXIT
  export DISPLAY=:$d
  sleep 1
fi
export MONO_IOMAP=all PATH="$PWD/stubs/bin:$PATH"
shim="$PWD/stubs/bin/ptyshim.so $PWD/stubs/bin/libwinpath.so"
out=$(mktemp)
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
dll=$PWD/tests/NoPass.Tests/bin/Debug/net48/NoPass.Tests.dll
# The program keeps its files in the working folder (the runner moves it to the test folder) and
# under $HOME: each run starts with neither. A run that Mono's runtime itself aborts prints no
# summary; it is run once more.
for try in 1 2; do
  home=$(mktemp -d)
  (cd "$(dirname "$dll")" && rm -rf ./*.dat Decrypt bin)
  set +e
  (cd "$home" && HOME="$home" LD_PRELOAD="$shim" mono "$runner" "$dll" -parallel none 2>&1) | tee "$out"
  set -e
  line=$(grep -aE 'Total: [0-9]+' "$out" | tail -1)
  [ -n "$line" ] && break
done
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
bad=$((failed + errors))
echo "$((total - failed - skipped)) passed, $bad failed"
[ "$bad" -eq 0 ]
