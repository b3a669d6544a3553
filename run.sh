#!/bin/sh
# ./run.sh test : installs what is missing (Debian), builds and runs the tests.
set -e
cd "$(dirname "$0")"
missing=""
for p in mono-complete; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $missing
fi
case "$1" in
  test) dotnet test tests/Ixlelin.Tests ;;
  *) echo "usage: $0 test"; exit 2 ;;
esac
