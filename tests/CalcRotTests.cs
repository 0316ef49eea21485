using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Quatania.calcRot;
using Quatania.GenericForms;
using Xunit;

namespace Quatania.Tests
{
	public class CalcRotTests
	{
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(CalcRotTests).Assembly.CodeBase).LocalPath);
		static readonly string Esempio = Path.Combine(Dir, "..", "..", "example", "strada.dwg");

		/// <summary>Typed into the host before CALCROT: the next dialog opened is driven as a user does. On the
		/// Rotazioni tab the left cross slope of the third row is typed (when a value is given), a toolbar button is
		/// clicked (by its name, when given and enabled), then the button of that text closes the dialog. The alignment's changes are listed.</summary>
		[CommandMethod("PROVACALCROT")]
		public static void Prova()
		{
			Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
			string valore = ed.GetString("Pendenza: ").StringResult, comando = ed.GetString("Comando: ").StringResult, chiudi = ed.GetString("Chiudi: ").StringResult;
			CDEngine.Engine.Carica(20).Changed += (o, natura, rec, code) => Console.WriteLine("evento " + natura + " " + code);
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
				if (f == null) return;
				timer.Dispose();
				CalcRotForm form = f as CalcRotForm;
				if (form == null) { Console.WriteLine("messaggio " + f.GetType().Name); f.Close(); return; }
				Console.WriteLine("schede " + string.Join("|", form.TabControl1.TabPages.Cast<TabPage>().Select(p => p.Text)));
				form.TabControl1.SelectedTab = form.TabControl1.TabPages.Cast<TabPage>().First(p => p.Text == "Rotazioni");
				DataGridView dgv = form.TabControl1.SelectedTab.Controls.OfType<CDGridControl>().First().DataGridView1;
				if (valore != "")
				{
					dgv.CurrentCell = dgv[1, 2];
					dgv.BeginEdit(true);
					dgv.EditingControl.Text = valore;
					dgv.CurrentCell = dgv[0, 0];
				}
				ToolStripItem bottone = form.Controls.OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Name == comando);
				if (bottone != null && bottone.Enabled) bottone.PerformClick(); // a disabled button takes no click
				form.Controls.OfType<Button>().First(b => b.Text == chiudi).PerformClick();
			};
			timer.Start();
		}

		/// <summary>Runs the host on a copy of the drawing with the typed input; returns what it printed and the saved drawing.</summary>
		static string[] Host(string input, Func<string, string> disegno = null)
		{
			string copia = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dwg");
			File.WriteAllText(copia, (disegno ?? (d => d))(File.ReadAllText(Esempio)));
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\" \"" + copia + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				host.StandardInput.Write(input);
				host.StandardInput.Close();
				string output = CadHost.Output(host);
				return new[] { output, File.ReadAllText(copia) };
			}
		}

		/// <summary>The left cross slope the saved drawing holds for the rotation at chainage 270.</summary>
		static string Pendenza270(string disegno)
		{
			return Regex.Match(disegno, "<v c=\"22150\" k=\"3\" r=\"270\"[^>]*/><v c=\"22004\" k=\"3\" r=\"([^\"]*)\"").Groups[1].Value;
		}

		[Fact]
		public void CalcRotOnTheExampleAlignmentShowsItsTabsAndOkStoresTheEditedRotation()
		{
			string[] r = Host("PROVACALCROT\n6.5\n\nOk\nCALCROT\n20\nSAVE\nQUIT\n");
			Assert.Contains("schede DATI GENERALI|", r[0]);
			Assert.Contains("|Rotazioni|", r[0]);
			Assert.Contains("evento 2 22004", r[0]);
			Assert.Matches("changed\t20\tCDOggetto", r[0]);
			Assert.Equal("6.5", Pendenza270(r[1]));
		}

		[Fact]
		public void CancelLeavesTheAlignmentUndrawn()
		{
			string[] r = Host("PROVACALCROT\n\n\nAnnulla\nCALCROT\n20\nSAVE\nQUIT\n");
			Assert.Contains("schede DATI GENERALI|", r[0]);
			Assert.DoesNotMatch("changed\t20\t", r[0]);
			Assert.Equal("7", Pendenza270(r[1]));
		}

		[Fact]
		public void TheRotationsTabRecalculatesRotationsOnlyAndTheRequestReachesTheAlignment()
		{
			Assert.Contains("evento 2 0", Host("PROVACALCROT\n\nRicalcolaRotazioni\nOk\nCALCROT\n20\nQUIT\n")[0]);
			Assert.DoesNotContain("evento 2 0", Host("PROVACALCROT\n\nRicalcolaAllargamenti\nOk\nCALCROT\n20\nQUIT\n")[0]);
		}

		[Fact]
		public void AnAlignmentThatIsNotARoadGetsTheMessageAndNoDialog()
		{
			string[] r = Host("PROVACALCROT\n\n\nOk\nCALCROT\n20\nQUIT\n", d => d.Replace("<v c=\"22404\" k=\"2\" i=\"2\"", "<v c=\"22404\" k=\"2\" i=\"1\""));
			Assert.Contains("messaggio ", r[0]);
			Assert.DoesNotContain("schede ", r[0]);
		}
	}
}
