#!/usr/bin/env bash
# Starts the example with the stand-ins from stubs/ (gateway status service on 127.0.0.1:18000,
# task service at http://127.0.0.1:8731/TaskService) and the LGPRS database ready.
set -e
cd "$(dirname "$0")/.."
bash .ci/setup-db
dotnet build example/Example.csproj -v q -nologo
dotnet build stubs/Services/StandInServices.csproj -v q -nologo
mono stubs/Services/bin/Debug/net48/StandInServices.exe 18000 http://127.0.0.1:8731/TaskService < /dev/null &
standins=$!
trap 'kill $standins' EXIT
sleep 2
cd example/bin/Debug/net48
mono Example.exe D=127.0.0.1 I=LGPRS U=${LGPRS_DB_USER:-lgprs} P=${LGPRS_DB_PASSWORD:-lgprs-local} A=127.0.0.1 B=18000 "$@"
