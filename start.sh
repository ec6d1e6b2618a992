#!/bin/sh
# Builds the program and starts it under Mono from the working folder run/, where the device's
# database file \Windows\2330fc3c_manila is made from src/schema.sql when it is missing.
# It needs an X display (DISPLAY).
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -o build
mkdir -p run
cd run
[ -f '\Windows\2330fc3c_manila' ] || sqlite3 '\Windows\2330fc3c_manila' < ../src/schema.sql
exec mono ../build/ZenneZaeatherDatabaseEditor.exe
