#!/bin/sh
# Stand-in for the default browser: Mono runs this file for Process.Start("http://www.zaltaza.com")
# when stubs/ is on PATH. It only prints the address it was asked to open.
echo "browser stand-in: open http://$(basename "$0")"
