#!/usr/bin/env bash
# Builds everything and runs all tests. Starts what they need, Xvfb and the local wiki
# (wiki/start.sh), and stops both by their process ids when done.
set -u
cd "$(dirname "$0")/.."
tmp=$(mktemp -d)
Xvfb -displayfd 3 -screen 0 1280x1024x24 -nolisten tcp 3>"$tmp/display" 2>"$tmp/xvfb.log" &
xvfb=$!
WIKI_PID= WIKI_DIR=
trap 'kill $xvfb $WIKI_PID 2>/dev/null; rm -rf "$tmp" "$WIKI_DIR"' EXIT
for i in $(seq 50); do [ -s "$tmp/display" ] && break; sleep 0.1; done
export DISPLAY=:$(cat "$tmp/display")
eval "$(bash wiki/start.sh "${WIKI_PORT:-8089}" 2>"$tmp/wiki.log")" || { cat "$tmp/wiki.log"; exit 1; }
export WIKI_URL WIKI_USER WIKI_PASSWORD
dotnet test OsmSoftwareCatalog.sln
