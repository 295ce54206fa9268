#!/usr/bin/env bash
# Starts the language-service stand-in on 127.0.0.1 and the example Word host on the sample
# document, with config.json in $APPDATA/Jalvobex pointed at the stand-in.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/LanguageService -v q -nologo
dotnet build example/WordHost -v q -nologo
export MONO_IOMAP=all APPDATA="${APPDATA:-$PWD/.appdata}"
port="${PORT:-8411}"
out=example/WordHost/bin/Debug/net48
mkdir -p "$APPDATA/Jalvobex"
if [ ! -f "$APPDATA/Jalvobex/config.json" ]; then
    # What the add-in's first start copies in, and a config.json of its version that points at
    # the stand-in.
    cp -r "$out"/settings.json "$out"/colorFontText.json "$out"/vilkaar.txt "$out"/license "$APPDATA/Jalvobex/"
    cat > "$APPDATA/Jalvobex/config.json" <<JSON
{"host":"http://127.0.0.1","port":"$port","currentspraakmaal":"Moderat nynorsk",
 "spraakmaals":["Moderat nynorsk","Konservativ nynorsk","Radikal nynorsk"],
 "spraakmaalsavail":["Moderat nynorsk","Konservativ nynorsk","Radikal nynorsk"],
 "licensekey":true,"apikey":false,"timeout":60,"godkjenn":false,"userDataChecked":false,"version":"1.0.0.45-key"}
JSON
fi
[ -f "$APPDATA/eksempel.docx" ] || cp "$out/eksempel.docx" "$APPDATA/eksempel.docx"
mono stubs/LanguageService/bin/Debug/net48/LanguageService.exe "$port" YOUR_LICENSE_KEY &
service=$!
trap 'kill $service' EXIT
mono "$out/WordHost.exe" "$APPDATA/eksempel.docx"
