#!/usr/bin/env bash
# Starts the stand-in's database, then builds and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/start-db.sh
dotnet test tests/SPM.DAOs.Tests
