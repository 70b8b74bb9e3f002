#!/usr/bin/env bash
# Starts DravinexScaner under Mono with the stand-ins from stubs/. It builds the solution, starts the
# stand-in scan server on 127.0.0.1:$SCANER_PORT (18080) unless SCANER_SERVLET_URL is set or the
# server already answers, and runs the program on $DISPLAY, or under Xvfb with openbox without one.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/Dravinex.slnx" -v q -nologo > /dev/null
export TEMP=${TEMP:-/tmp}
if [ -z "$SCANER_SERVLET_URL" ]; then
  export SCANER_SERVLET_URL=http://127.0.0.1:${SCANER_PORT:-18080}
  if ! curl -s -o /dev/null -d '' "$SCANER_SERVLET_URL/desktop/newestVersion"; then
    mono "$root/stubs/ScanServer/bin/Debug/net48/ScanServer.exe" "${SCANER_PORT:-18080}" >> "$TEMP/scan-server.log" 2>&1 &
    sleep 2
  fi
fi
cd "$root/002_DravinexScaner/bin/Debug/net48"
# Mono names another process after the file it runs from, so the program runs through a copy of the
# runtime named after it, for Program.CheckRunning to find a copy already running. A running
# executable cannot be overwritten: the copy is made only when it is missing.
[ -e DravinexScaner ] || cp "$(readlink -f "$(command -v mono)")" DravinexScaner
if [ -n "$DISPLAY" ]; then
  exec ./DravinexScaner DravinexScaner.exe
fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" sh -c 'openbox & exec ./DravinexScaner DravinexScaner.exe'
