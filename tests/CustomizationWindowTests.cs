/*
 * Tests that drive the host process with lines typed on its standard input: the typed PROVACUI
 * command reads a step name and a button name, then a window command (CUI, CUIIMPORT, QUICKCUI or
 * CUIEXPORT) opens the modal customize window. A timer started by PROVACUI waits for that window,
 * Guida performs the step on its controls (often by reflection on non-public members), prints
 * "fine" and closes the window with the named button. PROVACUI must therefore be typed before the
 * window command. Each test works on its own copy of the host's main file, named to the host
 * through CAD_MENUNAME, and reads back what was saved with CustomizationSection or searches the
 * printed output.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>The Customize User Interface window (CUI and the commands that open it) from the host, on a copy of the
	/// host's main file.</summary>
	public class CustomizationWindowTests
	{
		/// <summary>
		/// Folder of the test assembly; cadhost.cuix and cadhost.exe are taken from here.
		/// </summary>
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(CustomizationWindowTests).Assembly.CodeBase).LocalPath);

		/// <summary>
		/// Non-public members are included so that private handlers and fields (copyCommand,
		/// OnItemClicked, FileDialog's fields) can be reached.
		/// </summary>
		static readonly BindingFlags Tutti = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// A new folder for each test instance, so tests never share or overwrite one main file.
		/// </summary>
		readonly string cartella = Path.Combine(Path.GetTempPath(), "CuiWin-" + Guid.NewGuid().ToString("N"));
		readonly string main;

		public CustomizationWindowTests()
		{
			Directory.CreateDirectory(cartella);
			// The host is given this path without its extension (see Host), so the name must stay
			// "main.cuix" for the two to agree.
			main = Path.Combine(cartella, "main.cuix");
			File.Copy(Path.Combine(Dir, "cadhost.cuix"), main);
		}

		/// <summary>Typed into the host before a command that opens the window: the window is driven as the named step
		/// says, then closed with the button of that name.</summary>
		[CommandMethod("PROVACUI")]
		public static void Prova()
		{
			// Runs inside the host as a command: it only arms the timer and returns, and the
			// window command typed next opens the window the timer waits for.
			Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
			string passo = ed.GetString("Passo: ").StringResult, chiudi = ed.GetString("Chiudi: ").StringResult;
			// A Windows Forms timer ticks on the UI thread, so it keeps firing while the modal
			// window's message loop runs.
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				// Each tick looks for the last open modal form; until one appears the tick does
				// nothing.
				Form f = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
				if (f == null) return;
				// Disposed on the first tick that finds the form, so the step runs only once.
				timer.Dispose();
				try { Guida(f as MainForm, passo); }
				catch (System.Exception ex) { Console.WriteLine("errore " + ex); }
				Console.WriteLine("fine");
				// Throws if no button of that name is found, and then the window is not closed.
				f.Controls.Find(chiudi, true).OfType<Button>().First().PerformClick();
			};
			timer.Start();
		}

		/// <summary>
		/// Depth-first search in tree order, returning the first matching CUITreeNode or null. Each
		/// visited node is expanded before its children are searched, so the ancestors of the node
		/// found are left expanded. Nodes of other types are never matched but their children are
		/// still searched.
		/// </summary>
		static CUITreeNode Nodo(TreeNodeCollection nodi, Func<CUITreeNode, bool> cerca)
		{
			foreach (TreeNode n in nodi)
			{
				if (n is CUITreeNode c && cerca(c)) return c;
				n.Expand();
				CUITreeNode trovato = Nodo(n.Nodes, cerca);
				if (trovato != null) return trovato;
			}
			return null;
		}

		static void Seleziona(MainForm form, CUITreeNode nodo)
		{
			// The whole selection is given as a one-element list.
			form.TreeViewControl.TreeView.SelectNodes(new ArrayList { nodo });
		}

		/// <summary>
		/// The command list control's inner list, found by its control name "listView1".
		/// </summary>
		static CommandListView Lista(MainForm form) => form.CustPageCmdListCtrl.Controls.Find("listView1", true).OfType<CommandListView>().First();

		/// <summary>The command of that name selected in the command list.</summary>
		static void Comando(MainForm form, string nome)
		{
			// First throws if no command has that name; the command is selected by its uid pair.
			Lista(form).ScrollToSingleUid(form.CustPageCmdListCtrl.Entries.Cast<CommandListEntry>().First(c => c.CommandName == nome).UidPair);
		}

		/// <summary>The command of that name selected in the command list and copied, as its menu's Copy does.</summary>
		static void Copia(MainForm form, string nome)
		{
			Comando(form, nome);
			// copyCommand takes no arguments and acts on the command that Comando has just
			// selected.
			typeof(CommandListView).GetMethod("copyCommand", Tutti).Invoke(Lista(form), null);
		}

		/// <summary>A command made with the command list's New button and named.</summary>
		static void Nuovo(MainForm form, string nome)
		{
			// The command list's tool strip is told apart by the item key "NewButton".
			ToolStrip barra = form.CustPageCmdListCtrl.Controls.OfType<ToolStrip>().First(t => t.Items.ContainsKey("NewButton"));
			// a click on a tool strip button reaches the strip's ItemClicked (Mono's PerformClick raises only the button's Click)
			typeof(ToolStrip).GetMethod("OnItemClicked", Tutti).Invoke(barra, new object[] { new ToolStripItemClickedEventArgs(barra.Items["NewButton"]) });
			// After New, the property pane shows the new command, so its Name row is the one set.
			Imposta(form, "Name", nome);
		}

		/// <summary>The item of that text clicked in the node's context menu, the node selected first.</summary>
		static void Voce(TreeViewControl albero, CUITreeNode nodo, string testo)
		{
			// The node is selected first because the menu items act on the tree's selection.
			albero.TreeView.SelectNodes(new ArrayList { nodo });
			ContextMenuStrip menu = new ContextMenuStrip();
			// A new menu is filled by the node itself, as when its context menu opens; the item is
			// then found by its text, and First throws if the menu has none.
			typeof(CUITreeNode).GetMethod("addContextMenuItems", Tutti).Invoke(nodo, new object[] { menu });
			menu.Items.Cast<ToolStripItem>().First(i => i.Text == testo).PerformClick();
		}

		/// <summary>A row of the property pane set as the grid sets it: through the bag's descriptor.</summary>
		static void Imposta(MainForm form, string membro, object valore)
		{
			// The grid's object is a PropertyBag; the row is looked up by member name, but the
			// descriptor by the row's Name, which is the key TypeDescriptor uses.
			PropertyBag bag = (PropertyBag)form.CustPagePropertyControl.PropertyGrid.SelectedObject;
			PropertySpec riga = bag.Properties.GetProperty(membro);
			// A value the bag refuses is printed as "rifiutato <member>: <message>", taking the
			// inner exception's message when there is one; tests look for "rifiutato Name".
			try { TypeDescriptor.GetProperties(bag)[riga.Name].SetValue(bag, valore); }
			catch (System.Exception ex) { Console.WriteLine("rifiutato " + membro + ": " + (ex.InnerException ?? ex).Message); }
		}

		/// <summary>The node dragged onto the lower part of the target, as the target's tree gets it: over, then dropped.</summary>
		static void Trascina(CUITreeNode nodo, CUITreeNode bersaglio)
		{
			bersaglio.EnsureVisible();
			TreeView albero = bersaglio.TreeView;
			// A point 5 px inside the left edge and 2 px above the bottom edge of the target, e.g.
			// bounds Y 40, height 16 give y 54, converted to screen coordinates as drag events
			// carry them.
			System.Drawing.Point punto = albero.PointToScreen(new System.Drawing.Point(bersaglio.Bounds.X + 5, bersaglio.Bounds.Bottom - 2));
			// The payload wraps the node as a one-node drag list; no keys are held, Move and Copy
			// are allowed and the effect starts as None.
			DragEventArgs e = new DragEventArgs(new DataObject(new global::MultiSelectTreeview.MultiSelectTreeview.DragDropNodes(nodo, new ArrayList { nodo })), 0, punto.X, punto.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.None);
			// Drag-over first, then drop with the same event, the order in which the tree receives
			// them.
			typeof(Control).GetMethod("OnDragOver", Tutti).Invoke(albero, new object[] { e });
			typeof(Control).GetMethod("OnDragDrop", Tutti).Invoke(albero, new object[] { e });
		}

		/// <summary>The next conflict dialog answered with the button of that name.</summary>
		static void Rispondi(string bottone)
		{
			// Must be armed before the action that opens the dialog, because that action blocks in
			// the dialog's modal loop; this timer ticks inside that loop.
			Timer dialogo = new Timer { Interval = 300 };
			dialogo.Tick += (s, e) =>
			{
				// Only a visible MsgBox is answered; the timer is disposed after the first answer.
				Form d = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x is MsgBox && x.Visible);
				if (d == null) return;
				dialogo.Dispose();
				d.Controls.Find(bottone, true).OfType<Button>().First().PerformClick();
			};
			dialogo.Start();
		}

		static void Guida(MainForm form, string passo)
		{
			// Prints the texts of the first root node's children; tests compare this against the
			// expected top branches.
			Console.WriteLine("albero " + string.Join("|", form.TreeViewControl.TreeView.Nodes.Cast<TreeNode>().Take(1).SelectMany(r => r.Nodes.Cast<TreeNode>()).Select(n => n.Text)));
			TabControl pagine = (TabControl)form.Controls.Find("tabControl", true)[0];
			// With no file on the transfer page's left side the name prints as empty, which
			// QUICKCUI's test expects.
			Console.WriteLine("pagine " + string.Join("|", pagine.TabPages.Cast<TabPage>().Select(p => p.Name)) + " scelta " + form.SelectedTab + " a sinistra " + form.TransferLeftMainCUIFile?.CUIFileName);
			// A new command with its macro is copied, then pasted on the first toolbar found in
			// the tree.
			if (passo == "nuovo")
			{
				Nuovo(form, "Nuovo");
				Imposta(form, "Command", "^C^CNUOVO");
				Copia(form, "Nuovo");
				CUITreeNode barraNodo = Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is Toolbar);
				Seleziona(form, barraNodo);
				ContextMenuStrip menu = new ContextMenuStrip();
				typeof(CUITreeNode).GetMethod("addContextMenuItems", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(barraNodo, new object[] { menu });
				menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Paste").PerformClick();
			}
			if (passo == "tasti")
			{
				// The first shortcut key is selected and its KeyCombo row's descriptor taken.
				Seleziona(form, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is MenuAccelerator));
				PropertyBag bag = (PropertyBag)form.CustPagePropertyControl.PropertyGrid.SelectedObject;
				PropertyDescriptor tasti = TypeDescriptor.GetProperties(bag)[bag.Properties.GetProperty("KeyCombo").Name];
				// Answers the keys dialog: Ctrl+Shift+Q is fed to its text box through its
				// OnKeyDown_ method, then OK is clicked.
				Timer dialogo = new Timer { Interval = 300 };
				dialogo.Tick += (s, e) =>
				{
					Form d = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Name == "KeysDialog");
					if (d == null) return;
					dialogo.Dispose();
					Control casella = d.Controls.Find("textBox1", true)[0];
					casella.GetType().GetMethod("OnKeyDown_", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(casella, new object[] { new KeyEventArgs(Keys.Control | Keys.Shift | Keys.Q) });
					d.Controls.Find("buttonOk", true).OfType<Button>().First().PerformClick();
				};
				dialogo.Start();
				// as the grid does: the row's editor edits the value, the grid sets what it returns
				object valore = ((System.Drawing.Design.UITypeEditor)tasti.GetEditor(typeof(System.Drawing.Design.UITypeEditor))).EditValue(null, null, tasti.GetValue(bag));
				// Prints old and new value, e.g. "tasti Ctrl+S -> Ctrl+Shift+Q".
				Console.WriteLine("tasti " + tasti.GetValue(bag) + " -> " + valore);
				tasti.SetValue(bag, valore);
			}
			// The step carries the file to import after "importa=", which Substring(8) strips.
			if (passo.StartsWith("importa="))
			{
				// the file dialog of the left side's Open answered with the file to import from
				Timer dialogo = new Timer { Interval = 300 };
				dialogo.Tick += (s, e) =>
				{
					// The form behind the file dialog is found through its "owner" field holding
					// the FileDialog; its file name box is filled and its open button clicked.
					Form d = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().GetField("owner", Tutti)?.GetValue(x) is FileDialog);
					if (d == null) return;
					dialogo.Dispose();
					FileDialog fd = (FileDialog)d.GetType().GetField("owner", Tutti).GetValue(d);
					((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Tutti).GetValue(fd)).Text = passo.Substring(8);
					((Button)typeof(FileDialog).GetField("openSaveButton", Tutti).GetValue(fd)).PerformClick();
				};
				dialogo.Start();
				// The left side's first tool strip; item 1 is clicked through OnItemClicked, as in
				// Nuovo.
				ToolStrip barra = form.getLeftTransferTreeView.Controls.OfType<ToolStrip>().First();
				typeof(ToolStrip).GetMethod("OnItemClicked", Tutti).Invoke(barra, new object[] { new ToolStripItemClickedEventArgs(barra.Items[1]) });
				// The first toolbar of the file loaded on the left, printed as "sinistra <name>".
				CUITreeNode sorgente = Nodo(form.getLeftTransferTreeView.TreeViewControl.TreeView.Nodes, n => n.Tag is Toolbar);
				Console.WriteLine("sinistra " + sorgente?.Text);
				// Copied on the left and pasted on the right side's toolbar collection node.
				Voce(form.getLeftTransferTreeView.TreeViewControl, sorgente, "Copy");
				Voce(form.getRightTransferTreeView.TreeViewControl, Nodo(form.getRightTransferTreeView.TreeViewControl.TreeView.Nodes, n => n.Tag is ToolbarCollection), "Paste");
			}
			if (passo == "barra" || passo == "togli")
			{
				// Selecting the Drafting workspace makes the workspace tree show its contents.
				Seleziona(form, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is Workspace w && w.Name == "Drafting"));
				TreeViewControl contenuto = form.Controls.Find("workspaceTreeView", true).OfType<WorkspaceTreeView>().First().TreeViewControl;
				CUITreeNode standard = Nodo(contenuto.TreeView.Nodes, n => n.Text == "Standard");
				// "barra" drags the toolbar Extra onto Standard's lower part; "togli" calls
				// removeFromWS, with the arguments of an event handler, on Standard and on the
				// quick access toolbar reference node, found by its type name.
				if (passo == "barra")
					Trascina(Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is Toolbar t && t.Name == "Extra"), standard);
				else
					foreach (CUITreeNode nodo in new[] { standard, Nodo(contenuto.TreeView.Nodes, n => n.GetType().Name == "CUIWSQuickAccessToolbarReferenceNode") })
						nodo.GetType().GetMethod("removeFromWS", Tutti).Invoke(nodo, new object[] { null, EventArgs.Empty });
			}
			if (passo == "incollatasto")
			{
				// Select is pasted on the shortcut key "List Package".
				Copia(form, "Select");
				Voce(form.TreeViewControl, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is MenuAccelerator && n.Text == "List Package"), "Paste");
			}
			if (passo == "incollatasti")
			{
				// Customize is pasted on the "Shortcut Keys" node itself.
				Copia(form, "Customize");
				Voce(form.TreeViewControl, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Text == "Shortcut Keys"), "Paste");
			}
			if (passo == "duplica")
			{
				// Two duplicates of Standard: the first name conflict is cancelled, the second
				// answered with rename.
				foreach (string risposta in new[] { "cancelButton", "rename" })
				{
					Rispondi(risposta);
					Voce(form.TreeViewControl, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is Toolbar t && t.Name == "Standard"), "Duplicate");
				}
			}
			if (passo == "sostituisci")
			{
				// Standard and the File menu are each duplicated and the conflict answered with
				// replace.
				foreach (Func<CUITreeNode, bool> elemento in new Func<CUITreeNode, bool>[] { n => n.Tag is Toolbar t && t.Name == "Standard", n => n.Tag is PopMenu m && m.Name == "File" })
				{
					Rispondi("replace");
					Voce(form.TreeViewControl, Nodo(form.TreeViewControl.TreeView.Nodes, elemento), "Duplicate");
				}
			}
			// b.lsp is dropped on the lower part of c.lsp.
			if (passo == "lisp")
				Trascina(Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Text == "b.lsp"), Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Text == "c.lsp"));
			if (passo == "cancella")
			{
				// The new command stays selected, so the Delete key sent to the list removes it.
				Nuovo(form, "Nuovo");
				typeof(CommandListView).GetMethod("OnKeyDown", Tutti).Invoke(Lista(form), new object[] { new KeyEventArgs(Keys.Delete) });
			}
			if (passo == "incolla")
			{
				Copia(form, "Customize");
				CUITreeNode barra = Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is Toolbar);
				Voce(form.TreeViewControl, barra, "Paste");
				// Prints the toolbar's children after the paste.
				Console.WriteLine("barra " + string.Join("|", barra.Nodes.Cast<TreeNode>().Select(n => n.Text)));
			}
			if (passo == "contenitore")
			{
				Voce(form.TreeViewControl, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is Toolbar), "Copy");
				// The toolbar collection of the file node whose text is "CD-C"; its parent is kept
				// to print the file's branches after the paste.
				CUITreeNode barre = Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is ToolbarCollection && n.Parent?.Text == "CD-C");
				TreeNode file = barre.Parent;
				Voce(form.TreeViewControl, barre, "Paste");
				Console.WriteLine("cd-c " + string.Join("|", file.Nodes.Cast<TreeNode>().Select(n => n.Text)) + " barre " + string.Join("|", barre.Nodes.Cast<TreeNode>().Select(n => n.Text)));
			}
			// Switches to the second page before the edits below, so OK is pressed from there.
			if (passo == "trasferimento")
				pagine.SelectedIndex = 1;
			if (passo == "comando" || passo == "trasferimento")
			{
				// The tree reference to the Save macro gets a new macro; Select is then renamed,
				// first to an empty name, which tests expect to be refused, then to Seleziona.
				Seleziona(form, Nodo(form.TreeViewControl.TreeView.Nodes, n => n.Tag is CustomizationReference r && r.MenuMacroReference?.macro.Name == "Save"));
				Imposta(form, "Command", "^C^CQSAVE");
				Comando(form, "Select");
				Imposta(form, "Name", "");
				Imposta(form, "Name", "Seleziona");
			}
		}

		/// <summary>
		/// Runs the host under mono on this test's main file and returns its output.
		/// </summary>
		string Host(params string[] righe)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			psi.EnvironmentVariables["CAD_MENUNAME"] = Path.Combine(cartella, "main");
			using (Process host = Process.Start(psi))
			{
				// Lines are joined with newlines and QUIT appended; closing input afterwards means
				// the host reads nothing beyond them.
				host.StandardInput.Write(string.Join("\n", righe) + "\nQUIT\n");
				host.StandardInput.Close();
				return CadHost.Output(host, 90);
			}
		}

		/// <summary>The macros of the named commands of a file.</summary>
		static string[] Comandi(string file, params string[] nomi)
		{
			// Macros of every macro group of the file in order; for each name, the command of the
			// first macro with that name, or null if there is none.
			MenuMacro[] macro = new CustomizationSection(file).MenuGroup.MacroGroups.Cast<MacroGroup>().SelectMany(g => g.MenuMacros.Cast<MenuMacro>()).ToArray();
			return nomi.Select(n => macro.FirstOrDefault(m => m.macro.Name == n)?.macro.Command).ToArray();
		}

		[Fact]
		public void CuiShowsTheTreeAndOkSavesTheCommandsNewNameAndMacroAndAnEmptyNameIsRefused()
		{
			// Typed lines: the command, the step, the closing button, then the window command.
			string output = Host("PROVACUI", "comando", "okButton", "CUI");
			Assert.Contains("fine", output);
			Assert.DoesNotContain("errore", output);
			Assert.Contains("rifiutato Name", output);
			Assert.Contains("albero Workspaces|Quick Access Toolbars|Ribbon|Toolbars|Menus|", output);
			// Select renamed Seleziona keeps its macro; Save has the new one.
			Assert.Equal(new[] { "^C^CSELECT", "^C^CQSAVE" }, Comandi(main, "Seleziona", "Save"));
		}

		[Fact]
		public void ANewCommandFromTheCommandListPastedOnAToolbarThroughTheTreesMenuIsSaved()
		{
			string output = Host("PROVACUI", "nuovo", "okButton", "CUI");
			Assert.Contains("fine", output);
			Assert.DoesNotContain("errore", output);
			Assert.Equal(new[] { "^C^CNUOVO" }, Comandi(main, "Nuovo"));
			// The new button is the last item of the first toolbar, the one Nodo finds first.
			Toolbar barra = (Toolbar)new CustomizationSection(main).MenuGroup.Toolbars[0];
			Assert.Equal("Nuovo", barra.ToolbarItems.OfType<ToolbarButton>().Last().Name);
		}

		[Fact]
		public void AToolbarDroppedOnAWorkspacesToolbarIsAddedToThatWorkspaceShown()
		{
			// The toolbar Extra is made and saved before the host loads the file.
			CustomizationSection cs = new CustomizationSection(main);
			cs.CreateToolbar("Extra");
			cs.Save();
			string output = Host("PROVACUI", "barra", "okButton", "CUI");
			Assert.DoesNotContain("errore", output);
			cs = new CustomizationSection(main);
			Toolbar extra = cs.MenuGroup.Toolbars.Cast<Toolbar>().Single(t => t.Name == "Extra");
			Assert.Equal(ToolbarDisplay.Show, cs.getWorkspace("Drafting").WorkspaceToolbars.Cast<WSToolbar>().Single(w => w.ToolbarId == extra.ElementID).Display);
		}

		[Fact]
		public void ACommandPastedOnTheLastShortcutKeyIsAppendedAfterIt()
		{
			CustomizationSection cs = new CustomizationSection(main);
			// Every macro but Save gets a shortcut key, giving Save, Select, Customize, List
			// Package; the pasted Select must follow the last.
			foreach (MenuMacro m in cs.MenuGroup.MacroGroups.Cast<MacroGroup>().SelectMany(g => g.MenuMacros.Cast<MenuMacro>()).Where(m => m.macro.Name != "Save"))
				new MenuAccelerator(m, cs.MenuGroup, -1);
			cs.Save();
			Assert.Contains("fine", Host("PROVACUI", "incollatasto", "okButton", "CUI"));
			cs = new CustomizationSection(main);
			Assert.Equal(new[] { "Save", "Select", "Customize", "List Package", "Select" }, cs.MenuGroup.Accelerators.Cast<MenuAccelerator>().Select(a => cs.getMenuMacro(a.MacroID).macro.Name));
		}

		[Fact]
		public void ACommandPastedOnTheShortcutKeysNodeIsAppendedLast()
		{
			CustomizationSection cs = new CustomizationSection(main);
			// One shortcut key is added after Save, so Customize pasted on the node comes third.
			new MenuAccelerator(cs.MenuGroup.MacroGroups.Cast<MacroGroup>().SelectMany(g => g.MenuMacros.Cast<MenuMacro>()).Single(m => m.macro.Name == "List Package"), cs.MenuGroup, -1);
			cs.Save();
			Assert.Contains("fine", Host("PROVACUI", "incollatasti", "okButton", "CUI"));
			cs = new CustomizationSection(main);
			Assert.Equal(new[] { "Save", "List Package", "Customize" }, cs.MenuGroup.Accelerators.Cast<MenuAccelerator>().Select(a => cs.getMenuMacro(a.MacroID).macro.Name));
		}

		[Fact]
		public void AToolbarRemovedFromAWorkspaceIsSavedHiddenThere()
		{
			CustomizationSection cs = new CustomizationSection(main);
			// A quick access toolbar is added to Drafting so that the step finds its reference
			// node.
			QuickAccessToolbar rapida = new QuickAccessToolbar(cs.MenuGroup) { Name = "Rapida" };
			cs.MenuGroup.QuickAccessToolbars.Add(rapida);
			cs.CreateWSQuickAccessToolbar(cs.getWorkspace("Drafting"), rapida, cs);
			cs.Save();
			string output = Host("PROVACUI", "togli", "okButton", "CUI");
			Assert.Contains("fine", output);
			Assert.DoesNotContain("errore", output);
			cs = new CustomizationSection(main);
			Assert.Equal(ToolbarDisplay.Hide, cs.getWorkspace("Drafting").WorkspaceToolbars.Cast<WSToolbar>().Single().Display);
			// a quick access toolbar removed from the workspace is no longer shown there
			Assert.Null(cs.getWorkspace("Drafting").WorkspaceQuickAccessToolbar?.ToolbarId);
		}

		[Fact]
		public void ADuplicatedToolbarAsksOnItsNameCancelAddingNothingAndRenameACopyOfIt()
		{
			string output = Host("PROVACUI", "duplica", "okButton", "CUI");
			Assert.DoesNotContain("errore", output);
			// Cancel added nothing and rename added "Copy of Standard"; names are sorted before
			// comparing.
			Assert.Equal(new[] { "Copy of Standard", "Standard" }, new CustomizationSection(main).MenuGroup.Toolbars.Cast<Toolbar>().Select(t => t.Name).OrderBy(n => n));
		}

		[Fact]
		public void ADuplicateAnsweredReplaceLeavesTheToolbarAndTheMenuAsTheyWere()
		{
			Assert.DoesNotContain("errore", Host("PROVACUI", "sostituisci", "okButton", "CUI"));
			MenuGroup gruppo = new CustomizationSection(main).MenuGroup;
			// Item counts and aliases are those of the copied file, unchanged by either replace.
			Assert.Equal(new[] { "Standard:2" }, gruppo.Toolbars.Cast<Toolbar>().Select(t => t.Name + ":" + t.ToolbarItems.Count));
			Assert.Equal(new[] { "File:3:POP1" }, gruppo.PopMenus.Cast<PopMenu>().Select(m => m.Name + ":" + m.PopMenuItems.Count + ":" + string.Join(",", m.Aliases)));
		}

		[Fact]
		public void ALispFileDraggedBelowTheLastOneGoesLast()
		{
			// Three lisp files added in order a, b, c.
			CustomizationSection cs = new CustomizationSection(main);
			foreach (string f in new[] { "a.lsp", "b.lsp", "c.lsp" })
				cs.MenuGroup.LspFiles.Add(f);
			cs.Save();
			Assert.Contains("fine", Host("PROVACUI", "lisp", "okButton", "CUI"));
			Assert.Equal(new[] { "a.lsp", "c.lsp", "b.lsp" }, new CustomizationSection(main).MenuGroup.LspFiles.Cast<string>());
		}

		[Fact]
		public void ACommandMadeWithNewAndDeletedWithTheDeleteKeyIsNotSaved()
		{
			Assert.Contains("fine", Host("PROVACUI", "cancella", "okButton", "CUI"));
			// Only the file's own four commands remain.
			Assert.Equal(new[] { "Select", "Save", "Customize", "List Package" }, new CustomizationSection(main).MenuGroup.MacroGroups.Cast<MacroGroup>().SelectMany(g => g.MenuMacros.Cast<MenuMacro>()).Select(m => m.macro.Name));
		}

		[Fact]
		public void ACommandPastedOnAToolbarShowsInTheTree()
		{
			// Closed with Cancel: only the printed tree is checked.
			Assert.Contains("barra Select|Save|Customize\n", Host("PROVACUI", "incolla", "cancelButton", "CUI"));
		}

		[Fact]
		public void AToolbarPastedOnTheCollapsedToolbarsOfAPartialFileShowsOnceThereAndTheFileKeepsItsBranch()
		{
			string output = Host("PROVACUI", "contenitore", "cancelButton", "CUI");
			// The file's branches each show once, and the pasted toolbar shows once under
			// Toolbars.
			Assert.Contains("cd-c Quick Access Toolbars|Ribbon|Toolbars|Menus|", output);
			Assert.Contains(" barre Standard\n", output);
		}

		[Fact]
		public void AfterTheTransferPageOkSavesTheMainFileOfAFolderWithCapitals()
		{
			Assert.Contains("fine", Host("PROVACUI", "trasferimento", "okButton", "CUI"));
			Assert.Equal(new[] { "^C^CSELECT", "^C^CQSAVE" }, Comandi(main, "Seleziona", "Save"));
		}

		[Fact]
		public void AShortcutKeySetThroughTheKeysDialogIsSaved()
		{
			string output = Host("PROVACUI", "tasti", "okButton", "CUI");
			Assert.Contains("tasti Ctrl+S -> Ctrl+Shift+Q", output);
			MenuAccelerator tasto = (MenuAccelerator)new CustomizationSection(main).MenuGroup.Accelerators[0];
			Assert.Equal("Ctrl+Shift+Q", tasto.KeyCombo.ToString());
		}
	
		[Fact]
		public void CuiimportCopiesAToolbarOfAnotherFileIntoTheMainFile()
		{
			string secondo = Path.Combine(cartella, "secondo.cuix");
			// The second file is made and saved with one toolbar, Strada, to be imported.
			CustomizationSection altro = new CustomizationSection((string)null, "SECONDO");
			altro.CreateToolbar("Strada");
			altro.SaveAs(secondo);
			string output = Host("PROVACUI", "importa=" + secondo, "okButton", "CUIIMPORT");
			Assert.Contains("sinistra Strada", output);
			Assert.DoesNotContain("errore", output);
			Assert.Contains("Strada", new CustomizationSection(main).MenuGroup.Toolbars.Cast<Toolbar>().Select(t => t.Name));
		}
	
		[Fact]
		public void QuickcuiOpensTheCustomizePageAloneAndCuiexportTheTransferPageWithTheMainFileOnTheLeft()
		{
			// An empty step does nothing but print; QUICKCUI shows one page and no left file,
			// CUIEXPORT two pages with main on the left.
			Assert.Contains("pagine customizeTab scelta CustomizeTab a sinistra \n", Host("PROVACUI", "", "cancelButton", "QUICKCUI"));
			Assert.Contains("pagine customizeTab|transferTab scelta TransferTab a sinistra " + main, Host("PROVACUI", "", "cancelButton", "CUIEXPORT"));
		}
	}
}
