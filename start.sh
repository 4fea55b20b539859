#!/bin/sh
# Starts the launcher as a user's install would: ./start.sh for the local edition, ./start.sh cloud for the
# cloud edition. Builds it, lays out install/<edition> (update2.exe, its settings pointed at this machine, the
# product stand-in and office.mdb or the cloud samples), starts the stand-in servers (stubs/) and runs
# update2.exe on $DISPLAY, or under Xvfb when there is none.
set -e
here=$(cd "$(dirname "$0")" && pwd)
edition=${1:-local}
app=$here/install/$edition
dotnet build "$here/update2.csproj" -nologo -v q
mkdir -p "$app"
cp "$here"/bin/Debug/net48/*.dll "$here/bin/Debug/net48/update2.exe" "$app/"
sed -e 's|https://www.salesdesk.example/download/program/|http://127.0.0.1:8765/download/program/|' \
    -e 's|https://www.salesdesk.example/notice_main_update.php|http://127.0.0.1:8765/notice.html|' \
    -e 's|203.0.113.10|127.0.0.1|; s|203.0.113.20|127.0.0.1|' \
    "$here/bin/Debug/net48/update2.exe.config" > "$app/update2.exe.config"
if [ "$edition" = cloud ]; then
    "$here/stubs/mariadb.sh"
    cp "$here/stubs/cloud/sollerex2015Cloud.bin" "$here/stubs/cloud/probe.xml" "$app/"
    product=sollerex2015Cloud
else
    [ -f "$app/office.mdb" ] || sqlite3 "$app/office.mdb" < "$here/stubs/office.sql"
    product=sollerex2015
fi
mcs -nologo -out:"$app/$product.exe" "$here/stubs/Product.cs"
(cd "$here/stubs/web" && exec python3 -m http.server 8765 --bind 127.0.0.1 >/dev/null 2>&1) &
web=$!
cd "$app"
export PATH="$here/stubs:$PATH" MONO_IOMAP=all EXPLORER_LOG="$app/explorer.log"
if [ -n "$DISPLAY" ]; then
    mono update2.exe || true
else
    xvfb-run -a -s "-screen 0 1024x768x24" mono update2.exe || true
fi
kill $web
