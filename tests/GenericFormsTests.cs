/*
 * Tests for the grid and dictionary controls, each driving a real control on a shown form the way
 * a user would and then checking both the grid's cells and the records behind them. The helpers
 * build the data first: an alignment read from the example drawing, or a small table of three
 * records. Griglia binds a table to a grid and shows it. Scrivi types into cells and commits the
 * edit, and ConDialogo answers modal dialogs from a timer while the command that opened them
 * blocks. The column setup and dictionary tests build their objects directly in the engine, so
 * they depend on its shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CDEngine;
using DgvFilterPopup;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.GenericForms;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>
	/// Tests in the same xUnit collection never run in parallel, which matters because they share
	/// the engine and the drawing it has loaded.
	/// </summary>
	[Collection("Engine")]
	public class GenericFormsTests
	{
		/// <summary>
		/// Data codes used as record keys: NOME holds a string and PROG a real in Tabella,
		/// PROGRESSIVA is read from the rotations table, and NORMA is the id under which the
		/// dictionary test stores its norm object.
		/// </summary>
		const int NOME = 22500, PROG = 22502, PROGRESSIVA = 22150, NORMA = 4242;
		/// <summary>
		/// CodeBase is the assembly's location as a URI, and LocalPath turns it into a file path;
		/// the drawing is looked for two folders above it, under example.
		/// </summary>
		static readonly string Esempio = Path.Combine(Path.GetDirectoryName(new Uri(typeof(GenericFormsTests).Assembly.CodeBase).LocalPath), "..", "..", "example", "strada.dwg");

		/// <summary>The example drawing's alignment as the host module loads it, copied so that other tests' changes don't reach it.</summary>
		static ITracciato_0810 Esempio_()
		{
			// Builds an empty database with no document of its own, ready to read the drawing
			// into.
			Database db = new Database(false, true);
			// The file is opened so that other readers can share it while it is read.
			db.ReadDwgFile(Esempio, FileShare.Read, true, "");
			// The drawing must be handed to the engine before the factory is asked for an
			// alignment, because caricaDaId loads object 20 from whatever drawing the engine
			// holds.
			CDEngineHost.EngineHost.CaricaDisegno(db);
			ITracciato_0810 t = (ITracciato_0810)ITracciatoFactoryMgd.getFactory().getTracciato(0);
			t.caricaDaId(20);
			return t.getCopia();
		}

		/// <summary>A table of three records (name, chainage).</summary>
		static IDatiTable Tabella()
		{
			// Table kind 7, the same kind the column setup test asks of its alignment.
			IDatiTable tab = IDatiTableFactory.getFactory(0).getDatiTable(7);
			// Records go in the order asse a (10), asse b (15), rampa (20.5), so the tests can
			// address them as rows 0 to 2, with row 3 being the grid's empty new row.
			foreach (var r in new[] { ("asse a", 10.0), ("asse b", 15.0), ("rampa", 20.5) })
			{
				IDatiRecord rec = tab.addNew();
				rec.setDato(new DatoMgd(NOME) { stringa = r.Item1 });
				rec.setDato(new DatoMgd(PROG) { reale = r.Item2 });
			}
			return tab;
		}

		static CDGridControl Griglia(IDatiTable tab, Form form)
		{
			// aggiorna fills the grid from the table; then the form is shown and its pending
			// messages are run, so the grid is built before the caller reads its rows or sets
			// cells.
			CDGridControl grid = new CDGridControl(tab, CDCommand.CM_DEFAULT);
			grid.aggiorna();
			form.Controls.Add(grid);
			form.Show();
			Application.DoEvents();
			return grid;
		}

		static List<string> Colonna(CDGridControl grid, int col)
		{
			// The new row is skipped, so a three-record table gives three values. Each cell value
			// is cast to string, so a cell holding any other type throws here.
			return grid.DataGridView1.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[col].Value).ToList();
		}

		/// <summary>Types text into a cell's editor and leaves the cell for another, as a user does.</summary>
		static void Scrivi(DataGridView dgv, int col, int row, string text, int colDopo, int rowDopo)
		{
			dgv.CurrentCell = dgv[col, row];
			// Passing true makes the editor select its whole text, so the assigned text replaces
			// it.
			dgv.BeginEdit(true);
			dgv.EditingControl.Text = text;
			// Moving to another cell is what commits the edit and runs the grid's validation; if
			// the value is refused, CurrentCell stays where it was.
			dgv.CurrentCell = dgv[colDopo, rowDopo];
		}

		/// <summary>Hands every modal dialog the action opens to onShown, which closes it.</summary>
		static void ConDialogo(Action action, Action<Form> onShown)
		{
			// A Forms timer ticks on this thread, so it still runs inside the modal loop of a
			// dialog that action opened and is waiting on. onShown must close the dialog, or
			// action never returns.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog != null) onShown(dialog);
			};
			timer.Start();
			// The timer is disposed in finally so it stops ticking even if action throws.
			try { action(); } finally { timer.Dispose(); }
		}

		[Fact]
		public void GridOverTheExampleAlignmentTableShowsItsRecordsAndAnEditWritesTheRecord()
		{
			using (Form form = new Form())
			{
				// The rotations table of the example alignment; its column 0 shows the chainage of
				// each record.
				IDatiTable tab = Esempio_().getDatiTable((int)TIPOPUNTICONTROLLO.CP_ROTAZIONI);
				DatiTableEventArgs changed = null;
				// Keeps only the last RecordChanged arguments, so the checks below see the event
				// raised by the edit.
				tab.RecordChanged += (s, e) => changed = e;
				CDGridControl grid = Griglia(tab, form);
				Assert.Equal(new[] { "0", "230", "270", "380", "420" }, Colonna(grid, 0));

				// Writes 240.5 over the 230 of row 1, then leaves to column 3 of row 0 to commit.
				Scrivi(grid.DataGridView1, 0, 1, "240.5", 3, 0);
				// Column 0 is bound to PROGRESSIVA, so the second record now reads 240.5.
				Assert.Equal("240.5", tab.Cast<IDatiRecord>().ElementAt(1).getDescrizioneDato(PROGRESSIVA, 5));
				Assert.NotNull(changed);
				Assert.Equal(240.5, changed.Dato.reale);
			}
		}

		[Fact]
		public void AValueThatIsNotANumberIsRefusedAndTheRecordKeepsItsOwn()
		{
			using (Form form = new Form())
			{
				IDatiTable tab = Tabella();
				DataGridView dgv = Griglia(tab, form).DataGridView1;
				// A word in the chainage column; leaving the cell must fail.
				Scrivi(dgv, 1, 0, "dieci", 0, 1);
				// The refused edit keeps the current cell in column 1.
				Assert.Equal(1, dgv.CurrentCell.ColumnIndex);
				// The record still holds 10.0, which is shown as "10".
				Assert.Equal("10", tab.Cast<IDatiRecord>().First().getDescrizioneDato(PROG, 5));
			}
		}

		/// <summary>A filter only hides rows: applied while the row it hides is current, then removed, it leaves the table's records as they were.</summary>
		[Fact]
		public void AFilterKeepsOnlyTheRowsItAccepts()
		{
			using (Form form = new Form())
			{
				IDatiTable tab = Tabella();
				CDGridControl grid = Griglia(tab, form);
				// Filters name columns by their DataPropertyName, read from the grid rather than
				// written out.
				string nome = grid.DataGridView1.Columns[0].DataPropertyName, prog = grid.DataGridView1.Columns[1].DataPropertyName;
				grid.DataGridView1.CurrentCell = grid.DataGridView1[0, 2];

				// The value is in upper case while the records are in lower case, yet the
				// assertion expects both "asse" rows to be kept and rampa to be dropped.
				grid.FilterExpressionList = new List<CFilterExpression> { new CFilterExpression { ColumnName = nome, ColumnOperation = "xxx..", ColumnValue = "ASSE" } };
				grid.aggiornaRighe(false);
				Assert.Equal(new[] { "asse a", "asse b" }, Colonna(grid, 0));

				// A range keeps both its ends.
				grid.FilterExpressionList = new List<CFilterExpression> { new CFilterExpression { ColumnName = prog, ColumnOperation = "[...]", ColumnValue = "10", ColumnValue1 = "15" } };
				grid.aggiornaRighe(false);
				Assert.Equal(new[] { "asse a", "asse b" }, Colonna(grid, 0));

				// Clearing the same list and refreshing brings every row back.
				grid.FilterExpressionList.Clear();
				grid.aggiornaRighe(false);
				Assert.Equal(new[] { "asse a", "asse b", "rampa" }, Colonna(grid, 0));
				// The table still has three records, so filtering never deleted any.
				Assert.Equal(3, tab.Cast<IDatiRecord>().Count());
			}
		}

		[Fact]
		public void ARowCopiedAndPastedBelowTheLastBecomesANewRecord()
		{
			using (Form form = new Form())
			{
				IDatiTable tab = Tabella();
				CDGridControl grid = Griglia(tab, form);
				DataGridView dgv = grid.DataGridView1;
				// Both cells of row 2 (rampa, 20.5) are selected, so the copy takes the whole row.
				dgv.ClearSelection();
				dgv[0, 2].Selected = true;
				dgv[1, 2].Selected = true;
				// The menu handlers are called directly with a null sender, as no menu is opened.
				grid.DataGridView1Copia(null, EventArgs.Empty);

				dgv.ClearSelection();
				// Row 3 is the grid's new row, below the last record.
				dgv[0, 3].Selected = true;
				grid.DataGridView1Incolla(null, EventArgs.Empty);

				// Pasting there appends a fourth record holding rampa.
				Assert.Equal(4, tab.Cast<IDatiRecord>().Count());
				Assert.Equal("rampa", tab.Cast<IDatiRecord>().Last().getDescrizioneDato(NOME, 5));
				Assert.Equal(new[] { "asse a", "asse b", "rampa", "rampa" }, Colonna(grid, 0));
			}
		}

		/// <summary>Entering and leaving the empty last row makes no record; a value typed into it makes one, holding it.</summary>
		[Fact]
		public void AValueTypedIntoTheNewRowMakesOneRecordHoldingIt()
		{
			using (Form form = new Form())
			{
				IDatiTable tab = Tabella();
				DataGridView dgv = Griglia(tab, form).DataGridView1;
				// Visiting the new row and leaving it without typing must not create a record.
				dgv.CurrentCell = dgv[1, 3];
				dgv.CurrentCell = dgv[1, 0];
				Assert.Equal(3, tab.Cast<IDatiRecord>().Count());

				// Typing 25 into the chainage cell of the new row, then leaving it, appends a
				// record.
				Scrivi(dgv, 1, 3, "25", 1, 0);
				Assert.Equal(new[] { "10", "15", "20.5", "25" }, tab.Cast<IDatiRecord>().Select(r => r.getDescrizioneDato(PROG, 5)));
			}
		}

		[Fact]
		public void UnderAFilterAValueTypedIntoTheNewRowMakesARecordAndTheShownRowsKeepTheirOwn()
		{
			using (Form form = new Form())
			{
				IDatiTable tab = Tabella();
				CDGridControl grid = Griglia(tab, form);
				DataGridView dgv = grid.DataGridView1;
				// Only the two asse rows are shown, so row 2 is now the new row and row 1 is asse
				// b.
				grid.FilterExpressionList = new List<CFilterExpression> { new CFilterExpression { ColumnName = dgv.Columns[0].DataPropertyName, ColumnOperation = "xxx..", ColumnValue = "ASSE" } };
				grid.aggiornaRighe(false);
				Scrivi(dgv, 1, 2, "25", 1, 1);
				Scrivi(dgv, 1, 1, "16", 1, 0);
				// The grid's rows map to the filtered records and not to table indices: 16 lands
				// on asse b, 25 becomes a fourth record after rampa, and rampa keeps 20.5.
				Assert.Equal(new[] { "10", "16", "20.5", "25" }, tab.Cast<IDatiRecord>().Select(r => r.getDescrizioneDato(PROG, 5)));
			}
		}

		[Fact]
		public void ColumnSetupReordersTheVisibleColumnsOfTheTableParameters()
		{
			using (Form form = new Form())
			{
				// Builds an alignment in the engine itself: it is registered under a fresh id and
				// then loaded by that id.
				EngObj t = new EngObj(Engine.OT_TRACCIATO, 0);
				Engine.Registra(Engine.NuovoId(), t);
				ITracciato_0810 trac = (ITracciato_0810)ITracciatoFactoryMgd.getFactory().getTracciato(0);
				trac.caricaDaId(t.Id);
				IDatiTable tab = trac.getDatiTable(7);
				tab.addNew().setDato(new DatoMgd(NOME) { stringa = "asse" });
				// A parameters object under group 7 lists the codes whose columns are shown, in
				// order; it is added before Griglia, which reads it when the grid is created.
				t.Child(Engine.OT_GROUP, 7).Add(new EngObj(Engine.OT_PARAMETRI, 0) { Codici = new List<int> { NOME, PROG } });
				CDGridControl grid = Griglia(tab, form);
				Assert.Equal(new[] { NOME, PROG }, grid.ColonneVisual.Cast<DatoMgd>().Select(d => d.intero));

				bool aperto = false;
				// In the dialog, selecting entry 1 (PROG) and clicking Su moves it above NOME, and
				// OK applies the change.
				ConDialogo(() => grid.DataGridView1ImpostazioneColonne(null, EventArgs.Empty), dialog =>
				{
					aperto = dialog is ImpostazioneColonne;
					dialog.Controls.OfType<ListBox>().First().SelectedIndex = 1;
					dialog.Controls.OfType<Button>().First(b => b.Text == "Su").PerformClick();
					dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
				});
				Assert.True(aperto);
				Assert.Equal(new[] { PROG, NOME }, grid.ColonneVisual.Cast<DatoMgd>().Select(d => d.intero));
			}
		}

		[Fact]
		public void PrintPreviewOpensOverTheGrid()
		{
			using (Form form = new Form())
			{
				CDGridControl grid = Griglia(Tabella(), form);
				List<Type> aperti = new List<Type>();
				// Records the type of every modal dialog that opens and closes each one; a print
				// preview must be among them.
				ConDialogo(() => grid.DataGridView1AnteprimaDiStampa(null, EventArgs.Empty), dialog => { aperti.Add(dialog.GetType()); dialog.Close(); });
				Assert.Contains(typeof(PrintPreviewDialog), aperti);
			}
		}

		[Fact]
		public void TheDictionaryGridShowsEachCodeWithItsCellKindAndTheSliderWritesTheValue()
		{
			// Flags shared by the editable entries: OK together with READWRITE.
			const int R = (int)DatoMgd.RES.OK | (int)DatoMgd.RES.READWRITE;
			EngObj n = new EngObj(Engine.OT_NORMA, NORMA);
			EngObj range = new EngObj(Engine.OT_RANGE, 0);
			range.Set(1, new Val { tipo = 3, reale = 1 });
			range.Set(2, new Val { tipo = 3, reale = 0 });
			range.Set(3, new Val { tipo = 2, intero = 10 });
			EngObj combo = new EngObj(Engine.OT_COMBO, 0);
			combo.Set(0, new Val { tipo = 2, intero = 1 });
			combo.Set(1, new Val { tipo = 4, stringa = "destra" });
			combo.Set(2, new Val { tipo = 4, stringa = "sinistra" });
			// Each entry's res flags choose its cell kind: HASICRANGE with a range object gives a
			// slider, YESNO a check box, ISSEMAFORO a bitmap, HASICCOMBO with a combo object a
			// list, and READONLY a locked cell.
			n.Set(1, new Val { tipo = 3, reale = 0.5, res = R | (int)DatoMgd.RES.HASICRANGE, obj = range, desc = "Pendenza" });
			n.Set(2, new Val { tipo = 1, booleano = true, res = R | (int)DatoMgd.RES.YESNO });
			n.Set(3, new Val { tipo = 2, intero = 0, res = (int)DatoMgd.RES.OK | (int)DatoMgd.RES.ISSEMAFORO });
			n.Set(4, new Val { tipo = 4, stringa = "sinistra", res = R | (int)DatoMgd.RES.HASICCOMBO, obj = combo });
			n.Set(5, new Val { tipo = 4, stringa = "nota", res = (int)DatoMgd.RES.OK | (int)DatoMgd.RES.READONLY });
			// The norm object sits in Engine.Corrente only while getNorma reads it, then it is
			// removed so other tests don't find it; norma still answers getDato afterwards.
			Engine.Corrente[NORMA] = n;
			INormaMgd norma = (INormaMgd)INormaFactoryMgd.getFactory(0).getNorma(NORMA);
			Engine.Corrente.Remove(NORMA);

			using (Form form = new Form())
			{
				CDDictionaryControl dict = new CDDictionaryControl();
				form.Controls.Add(dict);
				form.Show();
				Assert.Equal(1, dict.setCDObjectMgd(norma, 0));
				// The control's single grid has one row per code, in order 1 to 5: column 0 holds
				// the name and its tooltip, column 1 the value.
				DataGridView dgv = dict.Controls.OfType<DataGridView>().Single();
				Assert.IsType<DataGridViewCDSliderCell>(dgv[1, 0]);
				Assert.Equal("Pendenza", dgv[0, 0].ToolTipText);
				Assert.Equal(true, Assert.IsType<DataGridViewCheckBoxCell>(dgv[1, 1]).Value);
				Assert.IsType<System.Drawing.Bitmap>(dgv[1, 2].Value);
				DataGridViewComboBoxCell cmb = Assert.IsType<DataGridViewComboBoxCell>(dgv[1, 3]);
				// The combo lists entries 1 and 2 of the combo object and shows the entry's own
				// string.
				Assert.Equal(new object[] { "destra", "sinistra" }, cmb.Items.Cast<object>());
				Assert.Equal("sinistra", cmb.Value);
				Assert.True(dgv[1, 4].ReadOnly);

				// The slider's text goes to the norm as it is typed.
				dgv.CurrentCell = dgv[1, 0];
				dgv.BeginEdit(true);
				// The slider's editor holds a TextBox; setting its text writes the norm at once,
				// with no cell change to commit it.
				dgv.EditingControl.Controls.OfType<TextBox>().Single().Text = "0.7";
				DatoMgd d = new DatoMgd();
				norma.getDato(1, d);
				Assert.Equal(0.7, d.reale);
			}
		}
	}
}
