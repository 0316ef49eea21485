/*
 * Checks the CDRIBBON command by running the host as a separate process on throwaway copies of its
 * menu files, then reading those copies back with the customization API. Copie builds the folder,
 * and Host points the process at it through environment variables and types the commands. Each
 * test makes a folder of its own, so the files one test changes never reach another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Customization;
using Xunit;

namespace Quatania.Tests
{
	public class RibbonTests
	{
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(RibbonTests).Assembly.CodeBase).LocalPath);
		static readonly string Prodotto = Path.Combine(Dir, "..", "..", "021_cdribbon", "product");

		/// <summary>A product folder holding copies of the host's main file and of the product files.</summary>
		static string Copie()
		{
			// The Guid in the name gives each call a new, empty folder.
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ribbon" + Guid.NewGuid().ToString("N"))).FullName;
			// The main file comes from the stub host's menu, not from the product, so the
			// workspace that CDRIBBON changes is a copy.
			File.Copy(Path.Combine(Dir, "..", "..", "stubs", "cadhost", "menu", "cadhost.cuix"), Path.Combine(dir, "cadhost.cuix"));
			foreach (string f in new[] { "cd-c.cuix", "CD_ribbon_template.cuix" })
				File.Copy(Path.Combine(Prodotto, f), Path.Combine(dir, f));
			Directory.CreateDirectory(Path.Combine(dir, "bitmap"));
			// Only files directly inside bitmap are copied; subfolders are not walked.
			foreach (string f in Directory.GetFiles(Path.Combine(Prodotto, "bitmap")))
				File.Copy(f, Path.Combine(dir, "bitmap", Path.GetFileName(f)));
			return dir;
		}

		/// <summary>The host's session on the copies: they are its main file (MENUNAME) and its product folder.</summary>
		static string Host(string dir, string input)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			// The path has no extension, like the MENUNAME value it stands for; the file it names
			// is cadhost.cuix in the folder.
			psi.EnvironmentVariables["CAD_MENUNAME"] = Path.Combine(dir, "cadhost");
			psi.EnvironmentVariables["CD_PATH"] = dir;
			using (Process host = Process.Start(psi))
			{
				host.StandardInput.Write(input);
				// Closing input before reading output lets the host reach end of input after QUIT
				// instead of waiting for more.
				host.StandardInput.Close();
				return CadHost.Output(host);
			}
		}

		[Fact]
		public void CdribbonCopiesTheTemplatesTabsIntoThePartialFileAndTheCurrentWorkspaceAndARunAgainReplacesThem()
		{
			string dir = Copie();
			// The command runs twice. The exact lists below hold only if the second run replaced
			// the tabs and panels rather than adding a second set.
			Host(dir, "CDRIBBON\nCDRIBBON\nQUIT\n");

			// cdribbon.ini is read as one tab element id per line, in the same order as the tab
			// sources and the workspace references.
			string[] ids = File.ReadAllLines(Path.Combine(dir, "cdribbon.ini"));
			RibbonRoot ribbon = new CustomizationSection(Path.Combine(dir, "cd-c.cuix")).MenuGroup.RibbonRoot;
			Assert.Equal(new[] { "Tracciato", "Rilievo" }, ribbon.RibbonTabSources.Cast<RibbonTabSource>().Select(t => t.Name));
			Assert.Equal(ids, ribbon.RibbonTabSources.Cast<RibbonTabSource>().Select(t => t.ElementID));
			Assert.Equal(new[] { "Asse", "Sezioni", "Google Earth", "Nuvole di punti" }, ribbon.RibbonPanelSources.Cast<RibbonPanelSource>().Select(p => p.Text));
			RibbonRow asse = (RibbonRow)ribbon.RibbonPanelSources[0].Items[0];
			Assert.Equal(new[] { "^C^CCDEDIT", "^C^CCALCROT", "^C^CPROFS" }, asse.Items.OfType<RibbonCommandButton>().Select(b => b.GetMenuMacro().macro.Command));
			Assert.Equal(new[] { "^C^CCDSETROAD", "^C^CCDSETRAIL" }, asse.Items.OfType<RibbonSplitButton>().Single().Items.Cast<RibbonItem>().Select(b => b.GetMenuMacro().macro.Command));
			Assert.Equal("Profilo di\nprogetto", asse.Items.OfType<RibbonCommandButton>().Last().Text);

			Workspace drafting = new CustomizationSection(Path.Combine(dir, "cadhost.cuix")).getWorkspace("Drafting");
			// Only references with the CD-C menu group are compared, so the host's own tabs in
			// Drafting do not count.
			Assert.Equal(ids, drafting.WorkspaceRibbonRoot.WorkspaceTabs.Cast<WSRibbonTabSourceReference>().Where(r => r.MenuGroup == "CD-C").Select(r => r.TabId));
		}

		[Fact]
		public void CdribbonWithoutThePartialFileAmongTheMainFilesSaysItIsNotLoaded()
		{
			string dir = Copie();
			CustomizationSection main = new CustomizationSection(Path.Combine(dir, "cadhost.cuix"));
			// The main file is made to list altro.cuix in place of cd-c.cuix, and the file is
			// renamed to match, so no partial file named cd-c.cuix is among the main file's
			// partials.
			main.ReplacePartialMenuName(Path.Combine(dir, "altro.cuix"), Path.Combine(dir, "cd-c.cuix"));
			main.Save();
			File.Move(Path.Combine(dir, "cd-c.cuix"), Path.Combine(dir, "altro.cuix"));

			Assert.Contains("File di personalizzazione parziale cd-c.cuix non caricato", Host(dir, "CDRIBBON\nQUIT\n"));
			// The refused run leaves no cdribbon.ini behind.
			Assert.False(File.Exists(Path.Combine(dir, "cdribbon.ini")));
		}
	}
}
