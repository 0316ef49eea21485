#!/bin/sh
# Installs the example update of the host stand-in in the registry as Mono emulates it (HKLM in /etc/mono/registry,
# or $MONO_REGISTRY_PATH; HKCU in ~/.mono/registry; a key a folder, lower case, its values in values.xml):
# - the update to revision 3 under HKLM Software\Quatania\Update\cadhost (Name, Update, HighlightsFile: $1, by
#   default highlights.xml beside this script);
# - the state that a start of the host at revision 2 left for the user: HKCU Software\Quatania\Update\cadhost
#   (PreviousRevision 2, CurrentRevision 2, IsFirstUpdate False) and the current profile's CurrentRevision 2.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
highlights="$(cd "$(dirname "${1:-$here/highlights.xml}")" && pwd)/$(basename "${1:-highlights.xml}")"
hklm="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/quatania"
hkcu="$HOME/.mono/registry/CurrentUser/software/quatania"
rm -rf "$hklm/update/cadhost" "$hkcu/update/cadhost"
# key FOLDER NAME=VALUE... (VALUE dword:N is a number)
key() {
	k="$1"; shift
	mkdir -p "$k"
	{ echo '<values>'
	  for nv; do
		case "${nv#*=}" in
		dword:*) echo "<value name=\"${nv%%=*}\" type=\"int\">${nv#*=dword:}</value>" ;;
		*) echo "<value name=\"${nv%%=*}\" type=\"string\">${nv#*=}</value>" ;;
		esac
	  done
	  echo '</values>'; } > "$k/values.xml"
}
key "$hklm/update/cadhost" "Name=cadhost Update 3" "Update=dword:3" "HighlightsFile=$highlights"
key "$hkcu/update/cadhost" "PreviousRevision=2" "CurrentRevision=2" "IsFirstUpdate=False"
key "$hkcu/cadhost/profiles/<<unnamed profile>>" "CurrentRevision=2"
echo "Update 3 installed with $highlights. Run: MONO_IOMAP=all xvfb-run -a mono bin/cadhost.exe"
