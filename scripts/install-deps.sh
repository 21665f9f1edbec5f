#!/usr/bin/env bash
# Installs the Debian packages that Universum builds, tests and runs with, when any is missing.
set -e
PACKAGES="mono-complete libmono-system-web-mvc3.0-cil libdb4o8.0-cil mono-fastcgi-server4 nginx-light"
missing=""
for p in $PACKAGES; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  SUDO=""
  [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends $missing
fi
