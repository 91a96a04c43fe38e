#!/usr/bin/env bash
# Builds the program and starts it on this machine against a fresh local wiki (wiki/start.sh),
# with a cache folder of its own. Without a desktop (DISPLAY unset) it runs under Xvfb on
# display :5. The wiki, Xvfb and the local settings go away when the program is closed.
set -eu
cd "$(dirname "$0")"
dotnet build OsmSoftwareCatalog.sln -v q -nologo
bin=src/bin/Debug/net48
eval "$(bash wiki/start.sh "${WIKI_PORT:-8089}" 2>/dev/null)"
xvfb=
trap 'kill $WIKI_PID $xvfb 2>/dev/null; rm -rf "$WIKI_DIR" "$bin/OsmSoftwareCatalog.local.config"' EXIT
cat > "$bin/OsmSoftwareCatalog.local.config" <<SETTINGS
<appSettings>
  <add key="WikiUrl" value="$WIKI_URL" />
  <add key="CacheFolder" value="$WIKI_DIR/cache" />
</appSettings>
SETTINGS
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :5 -screen 0 1280x900x24 -nolisten tcp 2>/dev/null &
  xvfb=$!
  export DISPLAY=:5
  sleep 1
fi
mono "$bin/OsmSoftwareCatalog.exe"
