#!/usr/bin/env bash
# Stand-in for TCMB's rate server (the kurlar/ folder of bulletins): serves a folder of
# TCMB-format bulletin files over HTTP on 127.0.0.1. A date with no file answers 404.
# Usage: bash stubs/tcmb_sunucu.sh PORT [FOLDER]   (FOLDER defaults to stubs/tcmb, which holds kurlar/)
set -eu
klasor="${2:-$(dirname "$0")/tcmb}"
exec python3 -m http.server "$1" --bind 127.0.0.1 --directory "$klasor"
