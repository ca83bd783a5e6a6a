#!/usr/bin/env bash
# Builds everything and runs all tests (under Mono; Xvfb is started when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WhosNearMe.slnx
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :97 -screen 0 1024x768x24 >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
  export DISPLAY=:97
  sleep 1
fi
dotnet test tests/WhosNearMe.Tests/WhosNearMe.Tests.csproj --no-build
