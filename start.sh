#!/usr/bin/env bash
# Starts Who's Near Me under Mono against the stand-in service (stubs/WhosNearMeServer), building
# first when needed and starting Xvfb when there is no display. Options go to the stand-in service,
# e.g. ./start.sh --required 2.0. The settings, device id and logs live in the program's folder.
set -euo pipefail
cd "$(dirname "$0")"
app=NordeNix.WhosNearMe.Client.WinMobile/bin/Debug/net48
server=stubs/WhosNearMeServer/bin/Debug/net48
if [ ! -f "$app/WhosNearMe.exe" ] || [ ! -f "$server/WhosNearMeServer.exe" ]; then
  dotnet build WhosNearMe.slnx
fi
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :98 -screen 0 480x640x24 >/dev/null 2>&1 &
  pids=$!
  export DISPLAY=:98
fi
port=${PORT:-8088}
mono "$server/WhosNearMeServer.exe" "$port" "$@" &
pids="${pids:-} $!"
trap 'kill $pids 2>/dev/null' EXIT
sleep 2
cd "$app"
http_proxy=http://127.0.0.1:$port mono WhosNearMe.exe
