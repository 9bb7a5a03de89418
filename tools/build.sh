#!/bin/sh
# Builds the module (and the stand-in it references) and the tests, then assembles site/ from
# web/ + stubs/web/ + the built DLLs in site/bin.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd "$ROOT/src" && dotnet build -nologo -v q
if ls "$ROOT"/tests/*.csproj >/dev/null 2>&1; then
  cd "$ROOT/tests" && dotnet build -nologo -v q
fi
SITE="$ROOT/site"
rm -rf "$SITE"
mkdir -p "$SITE/bin"
cp -R "$ROOT/web/." "$SITE/"
cp -R "$ROOT/stubs/web/." "$SITE/"
cp "$ROOT"/src/bin/Debug/net48/*.dll "$SITE/bin/"
cp "$ROOT"/src/bin/Debug/net48/*.pdb "$SITE/bin/" 2>/dev/null || true
echo "site assembled in $SITE"
