/*
 * Tests the data extraction tables in the host process on a copy of the example drawing. Commands
 * are typed in, and the printed lines are parsed: bubbles, status bar text, table change lines and
 * menu listings. A command in this assembly drives the extraction wizard through a timer before
 * EATTEXT is typed. The last test reads a small drawing in process and checks TableBuilder's
 * column widths.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DataExtractionUI;
using Autodesk.AutoCAD.DataExtractionWizard;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>002's extraction tables on the example drawing (table 50 of the poles, plain table 52) through the host.</summary>
	public class DataExtractionTableTests
	{
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(DataExtractionTableTests).Assembly.CodeBase).LocalPath);

		/// <summary>Typed into the host before EATTEXT: the wizard's pages are passed with Next, and on the data
		/// page the table is asked for with the typed title, then Finish.</summary>
		[CommandMethod("PROVATABELLA")]
		public static void Prova()
		{
			string titolo = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetString("Titolo: ").StringResult;
			// Polls every 300 ms. Pages other than the data page are advanced with Next. On the
			// data page the timer is disposed, so the table is asked for only once.
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				WizardBase w = Application.OpenForms.OfType<WizardBase>().FirstOrDefault();
				if (w == null) return;
				ReviewDataPanel dati = w.UIRoot.Controls[0] as ReviewDataPanel;
				if (dati == null) { w.NavigateNext.PerformClick(); return; }
				timer.Dispose();
				dati.InsertTable.Checked = true;
				dati.TableTitle.Text = titolo;
				w.NavigateFinish.PerformClick();
			};
			timer.Start();
		}

		/// <summary>Runs the host on a copy of the example drawing with the typed input; it is stopped after a minute.</summary>
		static string Host(string input)
		{
			// A fresh copy for each run, so edits and saves never touch the example.
			string dwg = Path.Combine(Path.GetTempPath(), "dxt" + Guid.NewGuid().ToString("N") + ".dwg");
			File.Copy(Path.Combine(Dir, "..", "..", "example", "segnaletica.dwg"), dwg);
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\" \"" + dwg + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				host.StandardInput.Write(input);
				host.StandardInput.Close();
				// Reading output asynchronously before waiting keeps the host from blocking on a
				// full pipe.
				var output = host.StandardOutput.ReadToEndAsync();
				if (!host.WaitForExit(60000)) { host.Kill(); Assert.True(false, "the host did not end: " + output.Result); }
				return output.Result;
			}
		}

		/// <summary>
		/// Multiline lets ^ match at every line start, so each bubble line counts once.
		/// </summary>
		static int Bolle(string r) => Regex.Matches(r, "^Bubble: ", RegexOptions.Multiline).Count;

		/// <summary>The last line printed for the example's extraction table.</summary>
		static string Tabella(string r) => r.Split('\n').Last(l => l.StartsWith("changed\t50\tTable"));

		[Fact]
		public void ErasingAPoleAndChangingAnAttributeShowTheBubbleOnceAndItsLinkRefillsTheTable()
		{
			// Erases object 23, sets ALTEZZA of 20 to 9, then follows the bubble's Link.
			string r = Host("ERASE\n23\nATTEDIT\n20\nALTEZZA\n9\nBUBBLE\nLink\nQUIT\n");
			Assert.Contains("\nStatus bar: [Data extraction tables]", "\n" + r);
			Assert.Equal(1, Bolle(r));
			Assert.Contains("Command: _EATTEXTUPDATE", r);
			// The refilled table's rows show the edited height 9 and lack the erased pole.
			Assert.EndsWith("Count\tName\tNumero\tAltezza\t1\tPALO\tP01\t9\t1\tPALO\tP03\t10", Tabella(r).TrimEnd());
			Assert.Contains("Status bar: [Data extraction tables]\n1 data extraction table(s) updated.", r);
		}

		[Fact]
		public void NotificationsTurnedOffInTheTrayMenuShowNoBubbleAndUpdateAllRefillsTheTable()
		{
			// TRAY 1 2 turns notifications off, an attribute is edited, TRAY 1 2 turns them back
			// on, and TRAY 1 1 runs Update All.
			string r = Host("TRAY\n1\n2\nATTEDIT\n26\nNUMERO\nP09\nTRAY\n1\n2\nTRAY\n1\n1\nQUIT\n");
			// The second Menu item: 2 marks where notifications come back on; no bubble may appear
			// before it.
			int spenta = r.IndexOf("Menu item: 2"), riaccesa = r.IndexOf("Menu item: 2", spenta + 1);
			Assert.Equal(0, Bolle(r.Substring(0, riaccesa)));
			Assert.Contains("1 Update All (disabled)\n2 Enable notifications\n", r);
			Assert.Equal(1, Bolle(r));
			Assert.Contains("Command: _EATTEXTUPDATE", r);
			Assert.EndsWith("\tPALO\tP09\t10", Tabella(r).TrimEnd());
		}

		[Fact]
		public void TheTableMenuHasItemsOnlyForExtractionTablesAndSelectsThem()
		{
			// Table 52 alone gives an empty menu. With 50 and 52 selected, item 2 keeps only the
			// extraction table, so ERASE removes 50 but not 52.
			string r = Host("SELECT\n52\nCONTEXTMENU\nSELECT\n50 52\nCONTEXTMENU\n2\nERASE\nQUIT\n");
			Assert.Contains("Command: CONTEXTMENU\nThe menu has no items.", r);
			Assert.Contains("1 Update Data Extraction Tables\n2 Select Data Extraction Tables\n", r);
			Assert.Matches(new Regex("^erased\t50\tTable.*\nStatus bar: \n", RegexOptions.Multiline), r);
			Assert.DoesNotContain("erased\t52", r);
		}

		[Fact]
		public void TheWizardInsertsTheTablePlacedAtTheTypedPointAndWatchesIt()
		{
			// Segnali is typed as the title and 200,30 as the insertion point.
			string r = Host("PROVATABELLA\nSegnali\nEATTEXT\n200,30\nATTEDIT\n33\nCODICE\nII.2\nQUIT\n");
			string aggiunta = r.Split('\n').Single(l => l.StartsWith("added\t") && l.Contains("\tTable\t"));
			Assert.Contains("\t200,30,0\t", aggiunta);
			Assert.Contains("\tSegnali\t\t\t\t\t\tCount\tName\tNUMERO\tALTEZZA\tCODICE\tDESCRIZIONE\t", aggiunta);
			Assert.Contains("\tCARTELLO\t\t\tII.37\tStop", aggiunta);
			string dopo = r.Substring(r.IndexOf("Command: ATTEDIT"));
			// No bubble appears before the attribute edit and one appears after it, which shows
			// the inserted table is watched.
			Assert.Equal(0, Bolle(r.Substring(0, r.IndexOf("Command: ATTEDIT"))));
			Assert.Equal(1, Bolle(dopo));
		}

		/// <summary>Each column is the wider of its header and its widest value (an empty one as "X") plus five
		/// margins; a wider title is shared out evenly. A text is its characters times height times width factor.</summary>
		[Fact]
		public void ColumnWidthsFollowTheTableStyleAndTheTitle()
		{
			string dwg = Path.GetTempFileName();
			// A minimal drawing with a text style Stretto and table style 10 named Prova, which
			// the ObjectId below refers to.
			File.WriteAllLines(dwg, new[]
			{
				"1\tBlockTable\t0\t0", "2\tLayerTable\t0\t0", "3\tLinetypeTable\t0\t0", "4\tBlockTableRecord\t1\t0\t*Model_Space", "7\tLayerTableRecord\t2\t0\t0\t7\t0\t0\t0\t0",
				"8\tTextStyleTable\t0\t0", "9\tTextStyleTableRecord\t8\t0\tStretto\t0.8",
				"10\tTableStyle\t0\t0\tProva\t0\t0\t0.06\t0.1\t0.3\t0.2\t0.15\t9\t9\t9",
			});
			Database db = new Database(false, true);
			db.ReadDwgFile(dwg, FileShare.Read, true, "");
			Database prima = HostApplicationServices.WorkingDatabase;
			// TableBuilder works on the working database, so it is swapped in here and restored in
			// finally.
			HostApplicationServices.WorkingDatabase = db;
			try
			{
				DataTable dt = new DataTable();
				dt.Columns.Add("N");
				dt.Columns.Add("Descrizione");
				dt.Rows.Add("1", "Palo");
				dt.Rows.Add("12", "");
				using (Transaction tr = db.TransactionManager.StartTransaction())
				{
					// With the title, each column is 1.27 wider than without it: 2.01 against 0.74
					// and 3.53 against 2.26. The title's extra width is shared out evenly.
					double[] w = TableBuilder.ComputeColumnWidths(new TableInfo(new ObjectId(10), dt, "Segnaletica verticale"));
					Assert.Equal(new[] { 2.01, 3.53 }, w.Select(x => Math.Round(x, 6)));
					w = TableBuilder.ComputeColumnWidths(new TableInfo(new ObjectId(10), dt, ""));
					Assert.Equal(new[] { 0.74, 2.26 }, w.Select(x => Math.Round(x, 6)));
				}
			}
			finally { HostApplicationServices.WorkingDatabase = prima; }
		}
	}
}
