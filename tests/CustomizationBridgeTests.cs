/*
 * Drives the host's menu and customization commands in a separate process, then opens the
 * resulting files with CustomizationSection to check them. Each test gets its own temporary folder
 * with a copy of the host's main file. Host starts a new process for each session: it first makes
 * that copy the main file with MENU, then types the given lines, then QUIT. Partial files are
 * empty sections saved under a group name. Menu sources are written line by line to test
 * conversion, context menus, mnemonics and error reporting. Separate sessions share state only
 * through the files on disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Customization;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>The host's customization commands through 009's bridge, each on a copy of the host's main file.</summary>
	public class CustomizationBridgeTests
	{
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(CustomizationBridgeTests).Assembly.CodeBase).LocalPath);

		/// <summary>
		/// A new folder for each instance. xunit makes a new instance for each test, so no two
		/// tests share files.
		/// </summary>
		readonly string cartella = Path.Combine(Path.GetTempPath(), "bridge-" + Guid.NewGuid().ToString("N"));
		readonly string main;

		public CustomizationBridgeTests()
		{
			Directory.CreateDirectory(cartella);
			main = Path.Combine(cartella, "main.cuix");
			File.Copy(Path.Combine(Dir, "cadhost.cuix"), main);
		}

		/// <summary>The host's session with the typed lines, the copy of the main file made the main file first.</summary>
		string Host(params string[] righe)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				// The lines are joined with newlines and QUIT is appended. Closing standard input
				// ends the host's input.
				host.StandardInput.Write("MENU " + main + "\n" + string.Join("\n", righe) + "\nQUIT\n");
				host.StandardInput.Close();
				return CadHost.Output(host);
			}
		}

		/// <summary>A partial customization file of its own menu group.</summary>
		string Parziale()
		{
			string file = Path.Combine(cartella, "parziale.cuix");
			// A null path with a group name gives a new empty section, which is saved as a partial
			// file of that group.
			new CustomizationSection((string)null, "PARZIALE").SaveAs(file);
			return file;
		}

		[Fact]
		public void CuiloadAddsThePartialFileToTheMainFileAndAMissingFileIsNotLoaded()
		{
			string parziale = Parziale();
			// The first CUILOAD takes its path on the next line and the second on the same line.
			// The second path does not exist, so the output holds both messages.
			string output = Host("CUILOAD", parziale, "CUILOAD " + Path.Combine(cartella, "manca.cuix"));
			Assert.Contains("Customization file loaded: " + parziale, output);
			Assert.Contains("Customization file not loaded.", output);
			// A loaded partial file is appended at the end of the main file's PartialCuiFiles.
			Assert.Equal(parziale, new CustomizationSection(main).PartialCuiFiles.Cast<string>().Last());
		}

		[Fact]
		public void CuiloadKeepsTheLetterCaseOfThePartialFilesPathSoCuiunloadFindsIt()
		{
			// The folder name has capitals, to check that the path is stored exactly as typed.
			// CUIUNLOAD then finds it by its group name EXTRA.
			string parziale = Path.Combine(cartella, "Maiuscole", "extra.cuix");
			Directory.CreateDirectory(Path.GetDirectoryName(parziale));
			new CustomizationSection((string)null, "EXTRA").SaveAs(parziale);
			Host("CUILOAD " + parziale);
			Assert.Equal(parziale, new CustomizationSection(main).PartialCuiFiles.Cast<string>().Last());
			Host("CUIUNLOAD EXTRA");
			Assert.DoesNotContain(parziale, new CustomizationSection(main).PartialCuiFiles.Cast<string>());
		}

		[Fact]
		public void TheCommandsTheRibbonSendsUnloadAndReloadThePartialFileAndSetTheMenuBar()
		{
			string parziale = Parziale();
			Host("CUILOAD " + parziale);
			// The underscore forms with a trailing space are the ones the ribbon sends. This
			// session sees the partial file only through the main file saved by the previous
			// session.
			string output = Host("_cuiunload PARZIALE ", "RIBBON ");
			Assert.Contains("unloaded: PARZIALE", output);
			Assert.Contains("draws no ribbon", output);
			Assert.DoesNotContain(parziale, new CustomizationSection(main).PartialCuiFiles.Cast<string>());
			// MENUBAR 1 sets the value. The bare MENUBAR followed by an empty line then shows it
			// as the default in the prompt.
			output = Host("_cuiload \"" + parziale + "\"", "MENUBAR 1", "MENUBAR", "");
			Assert.Contains("Enter new value for MENUBAR <1>:", output);
			Assert.Contains(parziale, new CustomizationSection(main).PartialCuiFiles.Cast<string>());
		}

		[Fact]
		public void AGroupNotListedIsNotUnloadedAMissingFileIsNotMadeTheMenuAndABareMenuPrompts()
		{
			// In order: unload a group that is not listed, use MENU with a missing file, then
			// MENUNAME with an empty line, which prints the main file without its extension in
			// angle brackets, and finally a bare MENU answered on the next line.
			string output = Host("CUIUNLOAD NONCARICATO", "MENU " + Path.Combine(cartella, "manca.cuix"), "MENUNAME", "", "MENU", main);
			Assert.Contains("Customization group or file not found: NONCARICATO", output);
			Assert.Contains("Menu not loaded.", output);
			Assert.Contains("<" + Path.ChangeExtension(main, null) + ">", output);
			Assert.Contains("Enter name of menu or customization file: " + main, output);
		}

		[Fact]
		public void MenuConvertsTheExampleMenuSourceIntoTheMainFile()
		{
			string mnu = Path.Combine(cartella, "strade.mnu");
			File.Copy(Path.Combine(Dir, "..", "..", "example", "strade.mnu"), mnu);
			// MENU on a .mnu writes a .cuix of the same name beside it and makes it the main file.
			string output = Host("MENU " + mnu, "MENUNAME", "");
			string cuix = Path.ChangeExtension(mnu, ".cuix");
			Assert.Contains("Main customization file: " + cuix, output);
			Assert.Contains("<" + Path.ChangeExtension(cuix, null) + ">", output);
			MenuGroup gruppo = new CustomizationSection(cuix).MenuGroup;
			Assert.Equal("STRADE", gruppo.Name);
			PopMenu strade = gruppo.MenuRoot.PopMenuRoot.PopMenus.Cast<PopMenu>().First();
			Assert.Equal("&Strade", strade.Name);
			// Items are mapped to names: a separator, an item's display name, or, for a submenu
			// reference, the name of the popup whose UID it points to.
			Assert.Equal(new[] { "Piattaforme", "Rotazioni", "Profilo", "(separator)", "&Normative", "Sezioni tipo" }, strade.PopMenuItems.Cast<object>()
				.Select(i => i is PopMenuItem voce ? (voce.IsSeparator ? "(separator)" : voce.GetDisplayName()) : gruppo.MenuRoot.PopMenuRoot.PopMenus.Cast<PopMenu>().Single(p => p.UID == ((PopMenuRef)i).pUID).Name));
			Toolbar toolbar = gruppo.MenuRoot.ToolbarRoot.Toolbars.Cast<Toolbar>().Single();
			// Toolbar items that are not buttons are reported by their type name.
			Assert.Equal(new[] { "Piattaforme", "Rotazioni", "(separator)", "ToolbarControl" }, toolbar.ToolbarItems.Cast<object>()
				.Select(i => i is ToolbarButton b ? (b.IsSeparator ? "(separator)" : b.Name) : i.GetType().Name));
			// Modifier flags become text, with SHIFTCTRL written as SHIFT+CTRL, followed by the
			// character or virtual key. This gives SHIFT+CTRL+E, while F9 has no modifier and no
			// plus sign.
			Assert.Equal(new[] { "SHIFT+CTRL+E", "SHIFT+CTRL+P", "F9" }, gruppo.MenuRoot.AcceleratorRoot.MenuAccelerators.Cast<MenuAccelerator>()
				.Select(a => (a.KeyCombo.accKeys == AccelKeys.NONE ? "" : a.KeyCombo.accKeys.ToString().Replace("SHIFTCTRL", "SHIFT+CTRL") + "+") + (a.KeyCombo.AccelChar ?? a.KeyCombo.VirtualChar)));
		}

		[Fact]
		public void ContextMenusUpToPop999OfALoadedPartialFileStayOffTheWorkspacesMenuBar()
		{
			string mnu = Path.Combine(cartella, "contesto.mnu");
			File.WriteAllLines(mnu, new[]
			{
				"***MENUGROUP=CONTESTO",
				"***POP1", "ID_Menu [&Menu]", "ID_Linea [Linea]^C^CLINE",
				"***POP998", "ID_Mn998 [Arco]", "ID_Arco [Arco]^C^CARC",
				"***POP999", "ID_Mn999 [Cerchio]", "ID_Cerchio [Cerchio]^C^CCIRCLE",
			});
			// The source is converted, the main file is switched back, and the converted file is
			// loaded into it as a partial file.
			Host("MENU " + mnu, "MENU " + main, "CUILOAD " + Path.ChangeExtension(mnu, ".cuix"));
			// Of the three menus, only POP1 reaches the Drafting workspace's menus; POP998 and
			// POP999 stay off.
			Assert.Equal(new[] { "ID_Menu" }, new CustomizationSection(main).getWorkspace("Drafting").WorkspacePopMenus.Cast<WSPop>()
				.Where(p => p.MenuGroup == "CONTESTO").Select(p => p.PopMenuID));
		}

		[Fact]
		public void AMnemonicNamedWithASlashIsMarkedAlsoOnTheLabelsFirstTwoLetters()
		{
			string mnu = Path.Combine(cartella, "mnemonici.mnu");
			File.WriteAllLines(mnu, new[] { "***MENUGROUP=MNEMONICI", "***POP1", "ID_File [/FFile]", "ID_Open [/OOpen]^C^COPEN", "ID_Close [/SClose]^C^CCLOSE" });
			Host("MENU " + mnu);
			PopMenu menu = new CustomizationSection(Path.ChangeExtension(mnu, ".cuix")).MenuGroup.MenuRoot.PopMenuRoot.PopMenus.Cast<PopMenu>().Single();
			Assert.Equal("&File", menu.Name);
			// /O puts the ampersand before the O of Open, while /S lands on the s of Close, giving
			// Clo&se.
			Assert.Equal(new[] { "&Open", "Clo&se" }, menu.PopMenuItems.Cast<PopMenuItem>().Select(i => i.Name));
		}

		[Fact]
		public void WorkspaceRenamesAndDeletesAWorkspaceAndANameThatIsNoneLeavesTheFile()
		{
			// R renames Drafting to Disegno, and D on Nessuno is still reported with 1. The file
			// then holds Disegno as its only workspace.
			string output = Host("-WORKSPACE", "R", "Drafting", "Disegno", "-WORKSPACE", "D", "Nessuno");
			Assert.Contains("Rename workspace Drafting to Disegno: 1", output);
			Assert.Contains("Delete workspace Nessuno: 1", output);
			Assert.Equal(new[] { "Disegno" }, new CustomizationSection(main).Workspaces.Cast<Workspace>().Select(w => w.Name));
			// The option is also accepted as the full word Delete, and it leaves the file with no
			// workspaces.
			output = Host("-WORKSPACE", "Delete", "Disegno");
			Assert.Contains("Delete workspace Disegno: 1", output);
			Assert.Empty(new CustomizationSection(main).Workspaces);
		}

		[Fact]
		public void AMenuSourceWithErrorLinesReportsThemAndReadsTheRest()
		{
			string mnu = Path.Combine(cartella, "errori.mnu");
			File.WriteAllLines(mnu, new[]
			{
				"***MENUGROUP=ERRORI",
				"***POP1",
				"ID_Menu [&Menu]",
				"ID_Vuoto []^C^CLINE",
				"ID_Aperta [Linea^C^CLINE",
				"ID_Cerchio [Cerchio]^C^CCIRCLE",
			});
			// Console output is captured because the reader prints its errors there. The original
			// writer is restored in finally, even if loading throws.
			TextWriter prima = Console.Out;
			StringWriter uscita = new StringWriter();
			Console.SetOut(uscita);
			CustomizationSection cs;
			try { cs = new CustomizationSection(mnu, false, false); }
			finally { Console.SetOut(prima); }
			Assert.Contains("Line 4: The menu has no label.", uscita.ToString());
			Assert.Contains("errori.mnu, line 5: a label with no closing ']'", uscita.ToString());
			PopMenu menu = cs.MenuGroup.MenuRoot.PopMenuRoot.PopMenus.Cast<PopMenu>().Single();
			Assert.Equal(new[] { "Cerchio" }, menu.PopMenuItems.Cast<PopMenuItem>().Select(i => i.GetDisplayName()));
		}
	}
}
