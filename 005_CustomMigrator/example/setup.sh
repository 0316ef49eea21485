#!/bin/sh
# Makes the migration example in folder $1 (default /tmp/migrate-example): two products in the registry as
# Mono emulates it (HKLM in /etc/mono/registry, HKCU in ~/.mono/registry; a key a folder, lower case, its
# values in values.xml), the source "Cad 2007" (Software\Example\Cad\R16.2\CAD-07) with a user profile, and
# the destination "Cad 2009" (...\R17.1\CAD-09) with its installed profile; and their folders with a few
# support files: a plotter configuration in a custom folder, plot styles and a template in the default ones.
set -e
d="${1:-/tmp/migrate-example}"
hklm=/etc/mono/registry/LocalMachine/software/example
hkcu="$HOME/.mono/registry/CurrentUser/software/example"
rm -rf "$hklm" "$hkcu" "$d/src" "$d/dst"
# key HIVE-FOLDER KEY NAME=VALUE... (VALUE dword:N is a number)
key() {
	k="$1/$(echo "$2" | tr 'A-Z\\' 'a-z/')"; shift 2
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
for p in src dst; do mkdir -p "$d/$p/install" "$d/$p/local/Template" "$d/$p/roaming/Plot Styles" "$d/$p/allusers"; done
s="$d/src" t="$d/dst"
key "$hklm" 'Cad\R16.2\CAD-07' "ProductName=Cad 2007" "InstallDir=$s/install/" "AllUsersFolder=$s/allusers/"
key "$hklm" 'Cad\R17.1\CAD-09' "ProductName=Cad 2009" "InstallDir=$t/install/" "AllUsersFolder=$t/allusers/"
key "$hkcu" 'Cad\R16.2\CAD-07' "LocalRootFolder=$s/local/" "RoamableRootFolder=$s/roaming/"
key "$hkcu" 'Cad\R17.1\CAD-09' "LocalRootFolder=$t/local/" "RoamableRootFolder=$t/roaming/"
key "$hkcu" 'Cad\R16.2\CAD-07\Profiles\<<Unnamed Profile>>\General' "Units=Metric" "GridStep=dword:5" \
	"PrinterConfigDir=$s/custom/plotters" "PrinterStyleSheetDir=$s/roaming/Plot Styles" "TemplatePath=$s/local/Template" \
	"LastDrawing=$s/local/Drawings/site.dwg" "DefaultFormatForSave=dword:8"
key "$hkcu" 'Cad\R16.2\CAD-07\Profiles\<<Unnamed Profile>>\Drawing Window' "Background=dword:0"
key "$hkcu" 'Cad\R16.2\CAD-07\Profiles\<<Unnamed Profile>>\Palettes' "Width=dword:300" "Dock=Left"
key "$hkcu" 'Cad\R17.1\CAD-09\Profiles\<<Unnamed Profile>>\General' "Units=Imperial" \
	"PrinterConfigDir=$t/roaming/plotters" "PrinterStyleSheetDir=$t/roaming/Plot Styles" "TemplatePath=$t/local/Template"
mkdir -p "$s/custom/plotters"
echo 'plotter: A3 ink-jet, 300 dpi' > "$s/custom/plotters/A3 inkjet.pc3"
echo 'pens by colour: 1 red 0.50; 7 black 0.25' > "$s/roaming/Plot Styles/roads.ctb"
echo 'named styles: axis, edge, fill' > "$s/roaming/Plot Styles/roads.stb"
echo 'drawing template: road sheet A1' > "$s/local/Template/road.dwt"
echo "Example in $d. Run: MONO_IOMAP=all mono bin/CustomMigrator.exe 005_CustomMigrator/example/migrate.xml 'Software\\Example\\Cad\\R16.2\\CAD-07' 'Software\\Example\\Cad\\R17.1\\CAD-09'"
