/*
 * Drives the parametric section palette through the host and checks the laws its editors build.
 * The PROVASEZ command runs in the host after CDSEZPEDIT. It picks a block, sets a PAD law on the
 * first row of the central grid, then draws and saves, printing grid rows, laws and messages that
 * the first test looks for in the output. A second host run on the saved drawing shows whether the
 * law was stored. The second test builds each law editor directly and follows the law string that
 * its LeggeChanged event reports after each edit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Quatania.GenericForms;
using Quatania.SezioniParametriche;
using Xunit;

namespace Quatania.Tests
{
	public class SectionsTests
	{
		/// <summary>
		/// Folder of the test assembly: cadhost.exe is run from here, and the example drawing is
		/// two levels above it.
		/// </summary>
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(SectionsTests).Assembly.CodeBase).LocalPath);
		static readonly string Esempio = Path.Combine(Dir, "..", "..", "example", "strada.dwg");

		/// <summary>
		/// Reads an instance field by name, public or not, cast to T; it reaches the inner controls
		/// of the palette and the editors.
		/// </summary>
		static T Campo<T>(object o, string nome)
		{
			return (T)o.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		/// <summary>
		/// Depth-first: returns c itself when it is of type t, otherwise the first match among its
		/// children in order, or null when the tree holds none.
		/// </summary>
		static Control Trova(Control c, Type t)
		{
			return t.IsInstanceOfType(c) ? c : c.Controls.Cast<Control>().Select(x => Trova(x, t)).FirstOrDefault(x => x != null);
		}

		/// <summary>Typed into the host after CDSEZPEDIT: on the palette's central tab the user clicks Seleziona and then
		/// the drawing (the next typed line picks the block); the central grid's rows are listed; on its first row the
		/// PAD law is chosen and its point, distance and slope typed; the row's law is listed; then Disegna.</summary>
		[CommandMethod("PROVASEZ")]
		public static void Prova()
		{
			// The palette is searched for in every open form; First throws when none holds it, so
			// CDSEZPEDIT must already have opened it.
			LeggiParametricheControl ctrl = (LeggiParametricheControl)Application.OpenForms.Cast<Form>().Select(f => Trova(f, typeof(LeggiParametricheControl))).First(c => c != null);
			Campo<ToolStripButton>(ctrl, "toolStripButtonSeleziona").PerformClick();
			ctrl.OnSetFocusToMainWindow();
			// The first control of the central tab is the grid; each row is a section vertex,
			// printed as "riga" with its cells joined by "|".
			CDGridControl grid = (CDGridControl)Campo<TabControl>(ctrl, "tabControlSezione").TabPages["elCent"].Controls[0];
			DataGridView dgv = grid.DataGridView1;
			Console.WriteLine("colonne " + string.Join("|", dgv.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)));
			foreach (DataGridViewRow r in dgv.Rows)
				Console.WriteLine("riga " + string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue)));
			// Making the first row current ties the law set next to that row, which is P1 in the
			// test.
			dgv.CurrentCell = dgv[0, 0];
			Campo<ToolStripComboBox>(ctrl, "toolStripComboBoxLeggi").SelectedIndex = 2;
			PADControl pad = Campo<PADControl>(ctrl, "_padCtrl");
			pad.comboBoxVertice.Text = "P2";
			pad.comboBoxDistanza.Text = "1.5";
			pad.comboBoxPendenza.Text = "-2";
			Quatania.CDGeomMgd.DatoMgd d = new Quatania.CDGeomMgd.DatoMgd();
			// Field code 22460 of the current record holds the row's law, for example
			// PAD(P2;1.5;-2%) for the three entries above, where the slope takes % by default.
			grid.CurrentRecord.getDato(22460, d);
			Console.WriteLine("legge " + d.stringa);
			Console.WriteLine("legge in griglia " + string.Join("|", dgv.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue)));
			Campo<ToolStripButton>(ctrl, "toolStripButtonDisegna").PerformClick();
			Console.WriteLine("messaggi " + Campo<TextBox>(ctrl, "textBoxMessaggi").Text);
			// The file name is read here, so it is the typed line after the one that picks the
			// block.
			string file = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetString("File: ").StringResult;
			// Salva opens a modal dialog whose message loop blocks the PerformClick below. This
			// timer, started first, keeps ticking inside that loop, fills the combo whose text
			// starts with "CD-T" and clicks Save; it is disposed on the first modal form it finds,
			// so it acts once.
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
				if (f == null) return;
				timer.Dispose();
				f.Controls.OfType<ComboBox>().First(c => c.Text.StartsWith("CD-T")).Text = file;
				f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
			};
			timer.Start();
			Campo<ToolStripButton>(ctrl, "toolStripButtonSalva").PerformClick();
		}

		/// <summary>Runs the host on the drawing with the typed input; returns what it printed (stopped after two minutes).</summary>
		static string Host(string input, string disegno)
		{
			// The drawing is used in place, not copied, so a SAVE in the typed input changes it
			// for a later run.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\" \"" + disegno + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				host.StandardInput.Write(input);
				// Closing standard input marks the end of the typed lines for the host.
				host.StandardInput.Close();
				return CadHost.Output(host);
			}
		}

		[Fact]
		public void PickingTheExampleBlockFillsTheCentralGridAChosenLawReachesItsVertexAndTheBlockIsDrawnAndSaved()
		{
			// A random folder under temp holds both the drawing copy and the saved section file,
			// so runs do not share files.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "CD-T-prova.dwg");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			string disegno = Path.Combine(Path.GetDirectoryName(file), "strada.dwg");
			File.Copy(Esempio, disegno);
			// Typed lines in order: open the palette, run PROVASEZ, 11 picks the block, the file
			// name for the save dialog, SAVE writes the drawing, QUIT.
			string r = Host("CDSEZPEDIT\nPROVASEZ\n11\n" + file + "\nSAVE\nQUIT\n", disegno);
			Assert.Contains("riga P1|-3.75|0|", r);
			Assert.Contains("riga P2|0|0.075|", r);
			Assert.Contains("riga P3|3.75|0|", r);
			Assert.Contains("legge PAD(P2;1.5;-2%)", r);
			Assert.Contains("legge in griglia P1|-3.75|0|PAD(P2;1.5;-2%)", r);
			Assert.Contains("messaggi I blocchi selezionati sono stati aggiornati correttamente.", r);
			Assert.Matches("added\t\\d+\tCDOggetto\t9\t.*PAD\\(P2;1.5;-2%\\)", r);
			Assert.Contains("changed\t10\tPolyline\t9\t", r);
			// A second run on the same drawing, without SAVE, finds row P1 already holding the
			// law, which shows the first run's SAVE stored it.
			Assert.Contains("riga P1|-3.75|0|PAD(P2;1.5;-2%)", Host("CDSEZPEDIT\nPROVASEZ\n11\n" + file.Replace("prova", "prova2") + "\nQUIT\n", disegno));
			Assert.Contains("s=\"PAD(P2;1.5;-2%)\"", File.ReadAllText(file));
			Assert.Contains("s=\"CD-T-Centrale\"", File.ReadAllText(file));
		}

		[Fact]
		public void EachLawEditorGivesTheLawOfItsValuesAndSignalsIt()
		{
			Quatania.ProjectManager.CDProjectManager.inizializza(IntPtr.Zero);   // as the product's start does
			string ultima = null;
			// Every editor's LeggeChanged goes to this handler, so ultima holds the last law
			// signalled by any of them.
			LeggeControlEventHandler h = (s, e) => ultima = e.Legge;
			XYControl xy = new XYControl();
			xy.LeggeChanged += h;
			// X index 2 chooses the XR part and Y index 1 the Y part; superelevation index 3 gives
			// the -HS suffix seen in the expected law.
			xy.comboBoxX.SelectedIndex = 2;
			xy._xrControl.comboBoxVertice.Text = "P1";
			GestioneComboBox.changeText(xy._xrControl.comboBoxValore, 2.5);
			xy.comboBoxY.SelectedIndex = 1;
			xy._yControl.comboBoxQuote.Text = "PROGETTO";
			xy._yControl.comboBoxSopraelevazione.SelectedIndex = 3;
			Assert.Equal("XR(P1;2.5)Y(PROGETTO-HS)", ultima);
			xy._xrControl.comboBoxVertice.Text = " P1 ";   // typed with spaces: the law holds the vertex trimmed
			Assert.Equal("XR(P1;2.5)Y(PROGETTO-HS)", ultima);
			xy._xrControl.comboBoxValore.SelectedIndex = 1;   // a preset is a slope: the unit turns to %, no symbol
			Assert.Equal("XR(P1;RD)Y(PROGETTO-HS)", ultima);
			// X index 1 and YR index 2 replace both parts: the polyline name is trimmed to CDX,
			// and measure index 1 writes 4 as 4%.
			xy.comboBoxX.SelectedIndex = 1;
			xy._xControl.comboBoxPolilinea.Text = " CDX ";
			xy.comboBoxY.SelectedIndex = 2;
			xy._yrControl.comboBoxVertice.Text = "P3";
			xy._yrControl.comboBoxMisura.SelectedIndex = 1;
			xy._yrControl.comboBoxValore.Text = "4";
			Assert.Equal("X(CDX)YR(P3;4%)", ultima);
			xy._xrControl.comboBoxVertice.Text = "P9";      // a part not chosen is not part of the law
			Assert.Equal("X(CDX)YR(P3;4%)", ultima);
			xy.comboBoxX.SelectedIndex = 0;
			xy.comboBoxY.SelectedIndex = 0;
			Assert.Equal("", ultima);

			YControl y = new YControl();   // the superelevation picture shows the side chosen, also after "-" hid it
			// Only the left pixel is black, and the same bitmap is checked afterwards, so a
			// horizontal mirror applied to it and not undone by the four choices would move the
			// black pixel to the right.
			System.Drawing.Bitmap lato = new System.Drawing.Bitmap(2, 1);
			lato.SetPixel(0, 0, System.Drawing.Color.Black);
			Campo<PictureBox>(y, "pictureBoxYH").Image = lato;
			foreach (int i in new[] { 1, 2, 0, 1 })
				y.comboBoxSopraelevazione.SelectedIndex = i;
			Assert.Equal(System.Drawing.Color.Black.ToArgb(), lato.GetPixel(0, 0).ToArgb());

			PADControl pad = new PADControl();
			pad.LeggeChanged += h;
			pad.comboBoxVertice.Text = "P2";
			GestioneComboBox.changeText(pad.comboBoxDistanza, 1.5);
			pad.comboBoxPendenza.Text = "-2";
			Assert.Equal("PAD(P2;1.5;-2%)", ultima);
			pad.comboBoxPendenzaUnita.SelectedIndex = 0;
			Assert.Equal("PAD(P2;1.5;-2)", ultima);
			pad.comboBoxDistanza.Text = "1,5x";               // not a number: the law is not signalled
			Assert.Equal("PAD(P2;1.5;-2)", ultima);
			pad.comboBoxPendenza.SelectedIndex = 2;
			// Choosing a slope preset signals again, and the law now carries the distance text
			// exactly as typed.
			Assert.Equal("PAD(P2;1,5x;-RS)", ultima);

			PPADControl ppad = new PPADControl();
			ppad.LeggeChanged += h;
			ppad.comboBoxVertice1.Text = "P1";
			ppad.comboBoxVertice2.Text = "P3";
			ppad.comboBoxDistanza.Text = "0.5";
			// Slope index 0 is the RS preset, written with no unit.
			ppad.comboBoxPendenza.SelectedIndex = 0;
			Assert.Equal("PPAD(P1;P3;0.5;RS)", ultima);

			P2PControl p2p = new P2PControl();
			p2p.LeggeChanged += h;
			p2p.comboBoxVertice1.Text = "P1";
			p2p.comboBoxVertice2.Text = "P2";
			p2p.comboBoxPendenza1.Text = "3";
			// Unit index 0 on the second slope writes 50 with no unit, while the first slope keeps
			// the default %: 3% and 50.
			p2p.comboBoxPendenzaUnita2.SelectedIndex = 0;
			p2p.comboBoxPendenza2.Text = "50";
			Assert.Equal("P2P(P1;P2;3%;50)", ultima);

			POPControl pop = new POPControl();
			pop.LeggeChanged += h;
			pop.comboBoxVertice1.Text = "P1";
			pop.comboBoxVertice2.Text = "P2";
			pop.comboBoxVertice3.Text = "P3";
			pop.comboBoxDistanza.Text = "2";
			pop.comboBoxPendenza.Text = "1";
			Assert.Equal("POP(P1;P2;P3;2;1%)", ultima);

			ETControl et = new ETControl();
			et.LeggeChanged += h;
			et.comboBoxVertice.Text = "P3";
			et.comboBoxPendenza.Text = "2";
			Assert.Equal("ET(P3;2%)", ultima);

			VControl v = new VControl();
			v.LeggeChanged += h;
			v.comboBoxPolilinea.Text = "CSX";
			Assert.Equal("V(CSX)", ultima);
		}
	}
}
