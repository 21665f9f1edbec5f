#!/usr/bin/env bash
# Installs what is missing, builds the solution and runs both test projects.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/install-deps.sh
export MONO_IOMAP=all
dotnet build Universum.sln -nologo -v q
dotnet test Universum.sln --no-build -nologo
