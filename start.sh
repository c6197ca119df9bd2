#!/usr/bin/env bash
# Starts the tool under Mono (under Xvfb where there is no desktop) with the monitor stand-in beside it.
# Arguments: the model name and unit id the stand-in monitor reports (default BVM-X300 1).
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo BvmAutoWhiteBalanceTool
dotnet build -v q -nologo stubs/MonitorStandIn
D="${XDG_CONFIG_HOME:-$HOME/.config}/BvmAutoWhiteBalanceTool/BvmAutoWhiteBalanceTool"
mkdir -p "$D" && cp -n BvmAutoWhiteBalanceTool/data/*.csv "$D"/
# The peer-to-peer monitor is the stand-in on this machine.
sed -i 's/"P2PMonitorIpAddress" value="[^"]*"/"P2PMonitorIpAddress" value="127.0.0.1"/' BvmAutoWhiteBalanceTool/bin/Debug/net48/BvmAutoWhiteBalanceTool.exe.config
mono stubs/MonitorStandIn/bin/Debug/net48/MonitorStandIn.exe "${1:-BVM-X300}" "${2:-1}" &
trap 'kill $!' EXIT
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then run=; else run="xvfb-run -a"; fi
$run mono BvmAutoWhiteBalanceTool/bin/Debug/net48/BvmAutoWhiteBalanceTool.exe
