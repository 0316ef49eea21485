/*
 * Drives the customization commands and classes and checks the files they write. Esegui finds a
 * command by its registered name and runs it through Uscita. Uscita captures console output while
 * a timer answers file dialogs from a queue and closes message boxes. The remaining tests build
 * packages in fresh temporary folders, or edit a copy of the host's main customization file, and
 * then read them back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Quatania.Tests
{
	public class CustomizationTests
	{
		/// <summary>
		/// NonPublic is included because reflection has to reach private fields of the dialog and
		/// of its form.
		/// </summary>
		static readonly BindingFlags Tutti = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		/// <summary>
		/// Reads a named field declared on FileDialog from a dialog instance.
		/// </summary>
		static object Campo(object o, string nome) => typeof(FileDialog).GetField(nome, Tutti).GetValue(o);

		/// <summary>Runs the typed command as the host does (the method registered under that name), answering its file
		/// dialogs in turn with the given names (several files as "a" "b"); returns what the command wrote.</summary>
		static string Esegui(string nome, params string[] risposte)
		{
			// Picks the first public method of Commands whose CommandMethod global name matches.
			// First throws if none matches, and Invoke with a null target works only because the
			// method is static.
			MethodInfo comando = typeof(Commands).GetMethods().First(m => m.GetCustomAttributes<CommandMethodAttribute>().Any(a => a.GlobalName == nome));
			return Uscita(() => comando.Invoke(null, null), risposte);
		}

		/// <summary>What the action writes to the command line, its file dialogs answered in turn and its message boxes
		/// closed.</summary>
		static string Uscita(Action azione, params string[] risposte)
		{
			Queue<string> coda = new Queue<string>(risposte);
			// A Windows Forms timer ticks on the UI thread and keeps ticking while a modal dialog
			// pumps messages, so it can answer the dialogs the command opens.
			Timer t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				// Each visible form whose private owner field is a FileDialog gets the next queued
				// answer typed into its file name box and confirmed. Once the queue is empty, an
				// empty name is submitted, and message boxes are simply closed.
				foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
					if (f.GetType().GetField("owner", Tutti)?.GetValue(f) is FileDialog fd)
					{
						((ComboBox)Campo(fd, "fileNameComboBox")).Text = coda.Count > 0 ? coda.Dequeue() : "";
						((Button)Campo(fd, "openSaveButton")).PerformClick();
					}
					else if (f.GetType().Name == "MessageBoxForm") f.Close();
			};
			// Console output is redirected only for the action; the finally block restores it and
			// disposes the timer even if the command throws.
			TextWriter prima = Console.Out;
			StringWriter uscita = new StringWriter();
			Console.SetOut(uscita);
			t.Start();
			try { azione(); }
			finally { t.Dispose(); Console.SetOut(prima); }
			return uscita.ToString();
		}

		static string Cartella()
		{
			// A GUID-named folder keeps tests from sharing files.
			string d = Path.Combine(Path.GetTempPath(), "cuix-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d;
		}

		static string Bitmap(string dir, string nome)
		{
			string f = Path.Combine(dir, nome);
			using (Bitmap b = new Bitmap(16, 16)) b.Save(f, System.Drawing.Imaging.ImageFormat.Bmp);
			return f;
		}

		/// <summary>
		/// The host's MENUNAME variable plus ".cuix" names its main customization file.
		/// </summary>
		static string MainCui => (string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME") + ".cuix";

		[Fact]
		public void CuixcreateMakesAPackageOfTheChosenFilesAndCuixlistListsThem()
		{
			// cuixlist prints all parts before "Images only" and the images after it; the main
			// file lists "cadhost.cui".
			Assert.Contains("cadhost.cui ", Esegui("cuixlist", MainCui).Split(new[] { "Images only" }, StringSplitOptions.None)[0]);
			string dir = Cartella();
			string cui = Path.Combine(dir, "menu.cui");
			File.WriteAllText(cui, "<CustSection/>");
			string bmp = Bitmap(dir, "icona.bmp");
			string cuix = Path.Combine(dir, "nuovo.cuix");
			// Both files go in one dialog answer, each name quoted, the way a multiple-selection
			// dialog takes them.
			Esegui("cuixcreate", cuix, "\"" + cui + "\" \"" + bmp + "\"");
			string elenco = Esegui("cuixlist", cuix);
			string[] parti = elenco.Split(new[] { "Images only" }, StringSplitOptions.None);
			Assert.Contains("menu.cui ", parti[0]);
			Assert.Contains("icona.bmp ", parti[0]);
			// The .cui is listed among all parts but not among the images, while the bitmap shows
			// up in both lists.
			Assert.DoesNotContain("menu.cui", parti[1]);
			Assert.Contains("icona.bmp ", parti[1]);
		}

		[Fact]
		public void CuixappendAddsImagesToAPackageAndAFileThatIsNoPackageIsLeftAlone()
		{
			string dir = Cartella();
			string cuix = Path.Combine(dir, "p.cuix");
			string cui = Path.Combine(dir, "menu.cui");
			File.WriteAllText(cui, "<CustSection/>");
			Esegui("cuixcreate", cuix, cui);
			Esegui("cuixappend", cuix, Bitmap(dir, "nuova.bmp"));
			Assert.Contains("nuova.bmp ", Esegui("cuixlist", cuix).Split(new[] { "Images only" }, StringSplitOptions.None)[1]);

			string falso = Path.Combine(dir, "falso.cuix");
			File.WriteAllText(falso, "not a package");
			// A file that is not a package gets no part listing, and cuixappend leaves its content
			// unchanged.
			Assert.DoesNotContain("All parts", Esegui("cuixlist", falso));
			Esegui("cuixappend", falso, Bitmap(dir, "altra.bmp"));
			Assert.Equal("not a package", File.ReadAllText(falso));
		}

		[Fact]
		public void AShortcutWrittenWithAltBeforeShiftKeepsBothModifiers()
		{
			// the keys dialog writes Ctrl, Alt, Shift; the modifiers' names put Shift before Alt
			Assert.Equal(AccelKeys.SHIFTALT, new AccelKeyCombo("Alt+Shift+Q").accKeys);
			Assert.Equal(AccelKeys.SHIFTCTRLALT, new AccelKeyCombo("Ctrl+Alt+Shift+F2").accKeys);
		}

		[Fact]
		public void ARibbonPanelAndACommandAddedToTheMainFileSurviveASaveAndAReopen()
		{
			string file = Path.Combine(Cartella(), "main.cuix");
			// The test edits a copy, so the host's own main file stays unchanged.
			File.Copy(MainCui, file);
			CustomizationSection cs = new CustomizationSection(file);
			MenuMacro macro = cs.CreateNewMenuMacro();
			macro.macro.Name = "Profile";
			macro.macro.Command = "^C^CPROFS";
			// The panel goes into the ribbon root and holds a row with one button tied to the
			// macro by ElementID; the first tab then references it. The double-click action, the
			// quick-properties type and the default workspace add further kinds of element to
			// save.
			RibbonPanelSource panel = new RibbonPanelSource(cs.MenuGroup.RibbonRoot) { Name = "Road", Text = "Road" };
			cs.MenuGroup.RibbonRoot.RibbonPanelSources.Add(panel);
			RibbonRow row = new RibbonRow();
			panel.Items.Add(row);
			row.Items.Add(new RibbonCommandButton(row) { MacroID = macro.ElementID, ButtonStyle = RibbonButtonStyle.SmallWithText });
			RibbonTabSource home = cs.MenuGroup.RibbonRoot.RibbonTabSources[0];
			home.Items.Add(new RibbonPanelSourceReference(home) { PanelId = panel.ElementID });
			DoubleClickAction action = new DoubleClickAction(cs.MenuGroup) { DxfName = "LWPOLYLINE" };
			action.DoubleClickCmd = new DoubleClickCmd(action, macro);
			var type = new Autodesk.AutoCAD.Customization.ObjectType(cs.MenuGroup, "AcDbPolyline", "Polyline", false);
			type.PropCollection.Add(new ObjectProperty(type, "Layer") { state = 1 });
			cs.MenuGroup.QuickPropertiesObjectTypes.Add(type);
			cs.Workspaces.SetDefaultWorkspace(cs.getWorkspace("Drafting").ElementID);
			// The edits mark the section as modified before Save.
			Assert.True(cs.IsModified);
			cs.Save();

			CustomizationSection back = new CustomizationSection(file);
			RibbonTabSource tab = back.MenuGroup.RibbonRoot.FindTab(home.ElementID);
			// The panel reference was added last, so it is the tab's last item after reopening.
			Assert.Equal(panel.ElementID, tab.Items[tab.Items.Count - 1].PanelId);
			RibbonPanelSource read = back.MenuGroup.RibbonRoot.RibbonPanelSources[back.MenuGroup.RibbonRoot.RibbonPanelSources.IndexOf(panel.ElementID)];
			RibbonCommandButton button = (RibbonCommandButton)((RibbonRow)read.Items[0]).Items[0];
			Assert.Equal(RibbonButtonStyle.SmallWithText, button.ButtonStyle);
			Assert.Equal("^C^CPROFS", button.MenuMacroReference.macro.Command);
			Assert.NotNull(back.getWorkspace("Drafting").WorkspaceRibbonRoot.FindTabReference("CADHOST", home.ElementID));
			// Untouched elements, the first pop menu "File" and the single partial file ending in
			// cd-c.cuix, also survive the round trip.
			Assert.Equal("File", ((PopMenu)back.MenuGroup.PopMenus[0]).Name);
			Assert.EndsWith("cd-c.cuix", Assert.Single(back.PartialCuiFiles.Cast<string>()));
			DoubleClickAction actionBack = (DoubleClickAction)back.MenuGroup.DoubleClickActions[0];
			Assert.Equal("LWPOLYLINE", actionBack.DxfName);
			Assert.Equal("^C^CPROFS", actionBack.DoubleClickCmd.MenuMacroReference.macro.Command);
			var typeBack = back.MenuGroup.QuickPropertiesObjectTypes.FindWithName("AcDbPolyline");
			Assert.Equal(1, typeBack.PropCollection.FindWithName("Layer").state);
			Assert.True(back.getWorkspace("Drafting").DefaultWorkspace);
			string again = Path.Combine(Path.GetDirectoryName(file), "again.cuix");
			back.SaveAs(again);
			// Saving the reopened file again gives the same customization part text, so loading
			// and saving changes nothing.
			Assert.Equal(Parte(file), Parte(again));
		}

		[Fact]
		public void AToolbarAddedToAWorkspaceIsShownThereWhenItIsShown()
		{
			string file = Path.Combine(Cartella(), "main.cuix");
			File.Copy(MainCui, file);
			CustomizationSection cs = new CustomizationSection(file);
			Workspace ws = cs.getWorkspace("Drafting");
			Toolbar vista = cs.CreateToolbar("Vista"), nascosta = cs.CreateToolbar("Nascosta", null, new[] { "Nascosta" }, false, ToolbarOrient.floating, 200, 200, 1, null);
			// The workspace entry gets Show for the plain toolbar and Hide for the one created
			// with the longer overload.
			Assert.Equal(ToolbarDisplay.Show, cs.CreateWSToolbar(ws, vista, cs).Display);
			Assert.Equal(ToolbarDisplay.Hide, cs.CreateWSToolbar(ws, nascosta, cs).Display);
		}

		/// <summary>The customization part of a package, as text.</summary>
		static string Parte(string cuix)
		{
			// The reader disposes the stream that ReadCustomizationPart returns.
			using (StreamReader r = new StreamReader(MenuPackage.ReadCustomizationPart(cuix))) return r.ReadToEnd();
		}

		[Fact]
		public void AFileThatIsNoCustomizationFileIsRefusedWithTheCodesMessages()
		{
			string dir = Cartella();
			string cui = Path.Combine(dir, "rotto.cui");
			File.WriteAllText(cui, "<CustSection><MenuGroup Name=\"X\"><MenuRoot>");
			// With these arguments a broken .cui does not throw; it writes "The customization file
			// could not be read" to the captured output instead.
			string uscita = Uscita(() => new CustomizationSection(cui, false, false));
			Assert.Contains("The customization file could not be read", uscita);

			string cuix = Path.Combine(dir, "rotto.cuix");
			File.WriteAllText(cuix, "not a package");
			// A .cuix that is not a package throws a FileOpenException whose message names the
			// file.
			FileOpenException e = Assert.Throws<FileOpenException>(() => new CustomizationSection(cuix, false, false));
			Assert.Contains("rotto.cuix could not be read", e.Message);
		}
	}
}
