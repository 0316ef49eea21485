/*
 * Tests the drawing's data extraction in a separate host process by typing command input into it.
 * Host starts cadhost.exe under mono on the example drawing, feeds it a script that ends in QUIT
 * and returns what the host printed. Each test then checks that output and the file the extraction
 * wrote. The wizard test types PROVAEATTEXT first, so Prova's timer is already running inside the
 * host when EATTEXT opens the wizard. Prova prints the lists it sees, and the test finds them in
 * the host's output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.DataExtractionWizard;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Quatania.Tests
{
	public class DataExtractionTests
	{
		/// <summary>
		/// CodeBase gives the folder the assembly was loaded from by its original path, which is
		/// where Host looks for cadhost.exe.
		/// </summary>
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(DataExtractionTests).Assembly.CodeBase).LocalPath);
		static readonly string Esempio = Path.Combine(Dir, "..", "..", "example", "segnaletica.dwg");

		/// <summary>Typed into the host before EATTEXT: the wizard is driven as a user does. Next on the drawings
		/// page; the attributes page's blocks and properties are listed, the property typed first is unticked and
		/// the second one's display name is renamed to the third; Next; the data page's columns are listed, the
		/// renamed column's header is clicked twice (descending), the filters are reset, the output file is typed and
		/// Finish clicked.</summary>
		[CommandMethod("PROVAEATTEXT")]
		public static void Prova()
		{
			Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
			// The alias prompt allows spaces because the test's alias, "Numero palo", holds one;
			// the other answers are single words.
			string togli = ed.GetString("Togli: ").StringResult, rinomina = ed.GetString("Rinomina: ").StringResult,
				alias = ed.GetString(new PromptStringOptions("Alias: ") { AllowSpaces = true }).StringResult, file = ed.GetString("File: ").StringResult;
			// passo records which wizard page has been handled, so each page is acted on once even
			// though the timer keeps ticking while that page stays on screen.
			int passo = 0;
			// A Windows Forms timer ticks on the UI thread, so its handler can reach the wizard's
			// controls while the wizard is open; every 300 ms it checks whether the wizard has
			// appeared.
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				WizardBase w = Application.OpenForms.OfType<WizardBase>().FirstOrDefault();
				if (w == null) return;
				// The wizard shows its current page as the first child of UIRoot, and the page's
				// type tells which step is on screen.
				Control pagina = w.UIRoot.Controls[0];
				Func<string, ExListView> lista = n => (ExListView)pagina.Controls.Find(n, true)[0];
				// Takes the text of each row's second column, sorts the texts and joins them with
				// "|", so the printed list does not depend on the wizard's own order; for example,
				// PALO and CARTELLO print as "CARTELLO|PALO".
				Func<ExListView, string> voci = l => string.Join("|", l.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(t => t));
				if (passo == 0 && pagina is SelectDrawingsPanel) { passo++; w.NavigateNext.PerformClick(); }
				else if (passo == 1 && pagina is SelectAttributesPanel)
				{
					passo++;
					ExListView proprieta = lista("AttributeList");
					Console.WriteLine("blocchi " + voci(lista("BlockList")));
					Console.WriteLine("proprieta " + voci(proprieta));
					proprieta.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == togli).Checked = false;
					// Opens the cell editor on column 2 of the row to rename; the next line types
					// the alias into the TextBox the editor adds to the list, and EndEditBox
					// commits it.
					proprieta.EditCell(proprieta.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == rinomina).Index, 2);
					proprieta.Controls.OfType<TextBox>().First().Text = alias;
					proprieta.EndEditBox();
					w.NavigateNext.PerformClick();
				}
				else if (passo == 2 && pagina is ReviewDataPanel)
				{
					// The timer is disposed before the last page's actions, since Finish closes
					// the wizard and later ticks would have nothing left to do.
					timer.Dispose();
					ReviewDataPanel dati = (ReviewDataPanel)pagina;
					// Columns of zero width are left out, so the printed list holds only the shown
					// columns, in their on-screen order.
					Console.WriteLine("colonne " + string.Join("|", dati.DataList.GetColumnHeadersInDisplayOrder().Where(c => c.Width > 0).Select(c => c.Text)));
					int rinominata = ((ListView)dati.DataList).Columns.Cast<ColumnHeader>().First(c => c.Text == alias).Index;
					// OnColumnClick is protected on ListView, so it is reached by reflection;
					// calling it twice on the renamed column sorts that column descending.
					for (int i = 0; i < 2; i++)
						typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dati.DataList, new object[] { new ColumnClickEventArgs(rinominata) });
					dati.DataList.ResetAllFilters();
					dati.OutputFile.Text = file;
					w.NavigateFinish.PerformClick();
				}
			};
			// The timer starts before the command returns, so it is already polling when the next
			// typed line, EATTEXT, opens the wizard.
			timer.Start();
		}

		/// <summary>Runs the host on the example drawing with the typed input; it is stopped after a minute.</summary>
		static string Host(string input)
		{
			// The example drawing is passed as the host's argument, so every script here works on
			// segnaletica.dwg.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\" \"" + Esempio + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				host.StandardInput.Write(input);
				// Closing standard input ends the script, so the host reads nothing past the typed
				// QUIT.
				host.StandardInput.Close();
				return CadHost.Output(host, 60);
			}
		}

		/// <summary>
		/// A GUID in "N" format gives a fresh 32-digit name on every call; an empty ext leaves the
		/// name bare, as the Txt test needs.
		/// </summary>
		static string Temp(string ext) => Path.Combine(Path.GetTempPath(), "dx" + Guid.NewGuid().ToString("N") + ext);

		[Fact]
		public void CommandLineExtractionOfTheCurrentDrawingWritesOneRowABlockWithItsAttributes()
		{
			string csv = Temp(".csv");
			// The answers follow -EATTEXT's prompts in order. The file holds a header plus one row
			// per block, blank where a block lacks an attribute, so 6 rows are written and 7 lines
			// are read back.
			string r = Host("-EATTEXT\nCurrentdwg\nNo\nNo\nNo\nCsv\n" + csv + "\nQUIT\n");
			Assert.Contains("6 rows written", r);
			Assert.Equal(new[] { "Name,NUMERO,ALTEZZA,CODICE,DESCRIZIONE", "PALO,P01,8,,", "PALO,P02,8,,", "PALO,P03,10,,",
				"CARTELLO,,,II.50,Limite 50 km/h", "CARTELLO,,,II.37,Stop", "NORD,,,," }, File.ReadAllLines(csv));
		}

		[Fact]
		public void PickedBlocksGiveTheirRowsAWildcardNameIsAskedAgainAndNoBlockGivesTheMessage()
		{
			string txt = Temp("");
			// The first output name ends in "?", a wildcard, so the prompt asks again. The second
			// name is given without an extension, and the file is read back as txt + ".txt". A
			// second -EATTEXT then picks again and gets the no-block message.
			string r = Host("-EATTEXT\nObjects\n20 30\nNo\nNo\nNo\nTxt\n" + txt + "?\n" + txt + "\n-EATTEXT\nObjects\n10\nQUIT\n");
			// Splitting on the prompt gives one more part than there are prompts, so 3 parts mean
			// the prompt was shown twice.
			Assert.Equal(2, r.Split(new[] { "Output file (~ to browse): " }, StringSplitOptions.None).Length - 1);
			Assert.Equal(new[] { "Name\tNUMERO\tALTEZZA\tCODICE\tDESCRIZIONE", "PALO\tP01\t8\t\t", "CARTELLO\t\t\tII.50\tLimite 50 km/h" }, File.ReadAllLines(txt + ".txt"));
			Assert.Contains("No block selected.", r);
		}

		[Fact]
		public void TheWizardListsBlocksAndAttributesAndWritesTheChosenColumnsUnderTheirAliasesInTheirSort()
		{
			string csv = Temp(".csv");
			// These lines answer Prova's four prompts: untick ALTEZZA, rename NUMERO to "Numero
			// palo", and the output file. EATTEXT then opens the wizard that Prova's timer drives.
			string r = Host("PROVAEATTEXT\nALTEZZA\nNUMERO\nNumero palo\n" + csv + "\nEATTEXT\nQUIT\n");
			Assert.Contains("blocchi CARTELLO|PALO", r);
			Assert.Contains("proprieta ALTEZZA|CODICE|DESCRIZIONE|", r);
			// ALTEZZA is absent because it was unticked, and NUMERO's column appears under its
			// alias.
			Assert.Contains("colonne Count|Name|Numero palo|CODICE|DESCRIZIONE", r);
			Assert.Equal("Count,Name,Numero palo,CODICE,DESCRIZIONE", File.ReadLines(csv).First());
			Assert.Equal(6, File.ReadAllLines(csv).Length);
			Assert.Equal(new[] { "1,PALO,P03,,", "1,PALO,P02,,", "1,PALO,P01,," }, File.ReadLines(csv).Skip(1).Take(3));  // sorted descending on the renamed column, kept by a filter reset
		}
	}
}
