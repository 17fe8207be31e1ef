#!/usr/bin/env bash
# Starts the radio-module stand-in (ModuleStandIn) on a pty linked at /dev/ttyUSB0, or at $PORT,
# hearing the meters of FILE (default: meters.txt here) every SECONDS (default 5).
# Usage: stubs/start-module.sh [FILE] [SECONDS]   (after dotnet build)
here=$(cd "$(dirname "$0")" && pwd)
meters=$(realpath "${1:-$here/meters.txt}")
exec socat PTY,link="${PORT:-/dev/ttyUSB0}",raw,echo=0 \
    EXEC:"mono $here/ModuleStandIn/bin/Debug/net48/ModuleStandIn.exe $meters ${2:-5}"
