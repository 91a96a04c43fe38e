#!/usr/bin/env bash
# Sets up a fresh throw-away MediaWiki (Debian's mediawiki package, SQLite) in a temp folder,
# imports the sample pages and the screenshot beside this script, and serves it with PHP's
# built-in server on 127.0.0.1. /usr/share/mediawiki and /etc/mediawiki stay untouched.
# Usage: eval "$(bash wiki/start.sh [PORT])"    (port 8089 unless told otherwise)
# It prints WIKI_URL, WIKI_PID, WIKI_DIR and the administrator's WIKI_USER and WIKI_PASSWORD;
# stop the server with: kill "$WIKI_PID" (the folder WIKI_DIR can then be removed).
set -eu
port=${1:-8089}
here=$(cd "$(dirname "$0")" && pwd)
mw=/usr/share/mediawiki
dir=$(mktemp -d)
export MW_CONFIG_FILE=$dir/LocalSettings.php
mkdir -p "$dir/data" "$dir/docroot/images"
ln -s "$mw" "$dir/docroot/w"
php "$mw/maintenance/install.php" --dbtype sqlite --dbpath "$dir/data" --confpath "$dir" \
  --server "http://127.0.0.1:$port" --scriptpath /w --pass "Catalogue-Wiki-2026" SampleWiki Admin >&2
cat >> "$MW_CONFIG_FILE" <<SETTINGS
\$wgEnableUploads = true;
\$wgUploadDirectory = "$dir/docroot/images";
\$wgUploadPath = "/images";
SETTINGS
# The title is the file name less .txt, after the prefix of its folder.
php "$mw/maintenance/importTextFiles.php" --prefix "Template:" "$here"/pages/template/*.txt >&2
php "$mw/maintenance/importTextFiles.php" "$here"/pages/*.txt >&2
php "$mw/maintenance/importTextFiles.php" --prefix "De:" "$here"/pages/de/*.txt >&2
php "$mw/maintenance/importTextFiles.php" --prefix "User:Demo/" "$here"/pages/user/*.txt >&2
php "$mw/maintenance/importImages.php" --extensions=png "$here/images" >&2
php "$mw/maintenance/runJobs.php" >&2
php -S "127.0.0.1:$port" -t "$dir/docroot" >"$dir/server.log" 2>&1 &
pid=$!
for i in $(seq 50); do
  curl -sf "http://127.0.0.1:$port/w/api.php" >/dev/null && break
  sleep 0.1
done
echo "WIKI_URL=http://127.0.0.1:$port WIKI_PID=$pid WIKI_DIR=$dir WIKI_USER=Admin WIKI_PASSWORD=Catalogue-Wiki-2026"
