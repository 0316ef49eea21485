/*
 * Writes values through the Ini and Xml implementations of ISettingsIO, then reads them back
 * through new instances. Each check therefore goes through the file on disk, not through state
 * kept by the instance that wrote.
 */
using System.IO;
using Quatania.SettingsIO;
using Xunit;

namespace Quatania.Tests
{
	public class SettingsIOTests
	{
		[Fact]
		public void IniAndXmlWriteThenReadBackAndMissingIsNull()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string ini = Path.Combine(dir, "DEFAULTSETTINGS.INI");
			File.WriteAllText(ini, "[LAYER]\nPROGETTO=PRG\n[ALTRO]\nX=1\n");
			ISettingsIO settings = new Ini(ini);
			Assert.Equal("PRG", settings.GetValue("LAYER", "PROGETTO"));
			settings.SetValue("LAYER", "TERRENO", "TER");
			// Overwriting a key that exists must replace its value, so reading P2 below proves PRG
			// is gone.
			settings.SetValue("LAYER", "PROGETTO", "P2");
			Assert.Equal("TER", new Ini(ini).GetValue("LAYER", "TERRENO"));
			Assert.Equal("P2", new Ini(ini).GetValue("LAYER", "PROGETTO"));
			// PROGETTO exists only under LAYER, so null here shows that lookups are kept per
			// section.
			Assert.Null(new Ini(ini).GetValue("ALTRO", "PROGETTO"));

			ISettingsIO xml = new Xml(Path.Combine(dir, "paletteSettings.xml"));
			// The folder is new, so the xml file does not exist yet; a missing file reads as null.
			Assert.Null(xml.GetValue("TRACCIATO_STRADALE_SET", "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS"));
			xml.SetValue("TRACCIATO_STRADALE_SET", "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS", "1011");
			xml.SetValue("TRACCIATO_STRADALE_SET", "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS", "0110");
			Assert.Equal("0110", new Xml(Path.Combine(dir, "paletteSettings.xml")).GetValue("TRACCIATO_STRADALE_SET", "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS"));
			Directory.Delete(dir, true);
		}
	}
}
