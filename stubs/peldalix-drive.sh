#!/usr/bin/env bash
# Stand-in for the Windows drive that holds the PELDALIX installs (not the real PELDALIX programs).
# Under Mono on Linux a backslash is part of a file name, so in the working folder it lays out,
# for drive X (the first argument, C when none is given):
#   X:\PELDALIX\ESTOCK                            an empty production install
#   X:\PELDALIX\ESTOCKTEST                        the test install
#   X:\PELDALIX\ESTOCKTEST\SystemData\PELDALIX.ini its settings, naming ESTOCKTEST\ paths
#   X:\PELDALIX\ESTOCKTEST\Users/...              its users' folders and files
# Usage: bash stubs/peldalix-drive.sh [C|D]
set -eu
X=${1:-C}
TEST="$X:\\PELDALIX\\ESTOCKTEST"
mkdir -p "$X:\\PELDALIX\\ESTOCK" "$TEST" "$TEST\\Users/user01/Quote"
printf '[System]\r\nDataPath=%s\\Data\r\nUserPath=%s\\Users\r\nLanguage=zh-TW\r\n' "$TEST" "$TEST" >"$TEST\\SystemData\\PELDALIX.ini"
printf 'Layout=1\r\n' >"$TEST\\Users/user01/user.ini"
printf '2330,2317\r\n' >"$TEST\\Users/user01/Quote/list.txt"
