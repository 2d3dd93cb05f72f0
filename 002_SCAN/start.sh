#!/usr/bin/env bash
# Builds SCAN and starts it on the X display (under Xvfb where there is none). A scan is a line
# typed on this terminal. The terminal's storage is prepared when absent, and the PC on the cradle
# is the folder BT_PC_DIR (see README).
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
export BT_PC_DIR="${BT_PC_DIR:-$HOME/BT_PC}"
mkdir -p "$BT_PC_DIR/to_device"
dev=/FlashDisk/BT_FILES/drv1/LORVELIX
if [ ! -d "$dev" ]; then
  mkdir -p "$dev/in" "$dev/out" "$dev/log"
  cp data/Settings.csv data/UserInfo.csv "$dev/"
  sqlite3 "$dev/HT_LORVELIX.db" < data/HT_LORVELIX.sql
fi
dotnet build -nologo -v q
if [ -n "$DISPLAY" ]; then exec mono bin/Debug/net48/SCAN.exe; fi
# A window manager activates the screens, and each screen turns the scanner on when activated.
exec xvfb-run -a sh -c 'matchbox-window-manager -use_titlebar no & exec mono bin/Debug/net48/SCAN.exe'
