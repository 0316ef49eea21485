#!/bin/sh
# Makes an example for the updater in folder $1 (default /tmp/cdupdate-example): a product folder prod/ holding
# cdupdate.exe at service pack 1, and a folder ftp/ with servicepack/currentsp.txt and a zipped service pack 2;
# then serves ftp/ on 127.0.0.1:2121 (Debian's python3-pyftpdlib) until interrupted.
set -e
bin="$(cd "$(dirname "$0")/../bin" && pwd)"
d="${1:-/tmp/cdupdate-example}"
mkdir -p "$d/prod" "$d/ftp/servicepack/sp2" "$d/sp2"
cp "$bin/cdupdate.exe" "$bin/edtFTPnet.dll" "$bin/vjslib.dll" "$bin/CDTranslatorMgd.dll" "$d/prod/"
printf '<productname> Quatania 2011\n<productversion> 2011\n<productlanguage> 1040\n<uuidplatform> ACAD-8001:410\n' > "$d/prod/cdisinfo.txt"
echo '<service pack> 1 </service pack>' > "$d/prod/aaaVersione SP.txt"
echo 'service pack 1' > "$d/prod/strade.dll"
echo '<service pack> 2 </service pack>' > "$d/sp2/aaaVersione SP.txt"
head -c 200000 /dev/urandom > "$d/sp2/strade.dll"
rm -f "$d/ftp/servicepack/sp2/sp2.zip"
(cd "$d/sp2" && /usr/bin/python3 -m zipfile -c "$d/ftp/servicepack/sp2/sp2.zip" 'aaaVersione SP.txt' strade.dll)
printf '<prodotto>\n<nome> Quatania </nome>\n<versione> 2011 </versione>\n<lingua> ita </lingua>\n<sp> 2\n<autocad> 2010 </autocad>\n<path> servicepack/sp2 </path>\n' \
	> "$d/ftp/servicepack/currentsp.txt"
echo "Run: MONO_IOMAP=all CD_FTP_SERVER=127.0.0.1:2121 CD_NET_CHECK=localhost xvfb-run -a mono $d/prod/cdupdate.exe"
exec /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -d "$d/ftp" -u '<FTP_USER>' -P '<FTP_PASSWORD>'
