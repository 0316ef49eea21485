using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Quatania.raccordiProfiloForm;
using Xunit;

namespace Quatania.Tests
{
	public class ProfileTests
	{
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(ProfileTests).Assembly.CodeBase).LocalPath);
		static readonly string Esempio = Path.Combine(Dir, "..", "..", "example", "strada.dwg");

		static T Campo<T>(object o, string nome)
		{
			return (T)o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static void Stampa(string cosa, DataTable t, params string[] colonne)
		{
			foreach (DataRow r in t.Rows) Console.WriteLine(cosa + " " + string.Join(" ", colonne.Select(c => r[c])));
		}

		/// <summary>A click of the user on a cell of a grid (mouse down and up at its centre).</summary>
		static void Clic(DataGrid g, int riga, int colonna)
		{
			System.Drawing.Rectangle r = g.GetCellBounds(riga, colonna);
			MouseEventArgs m = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
			foreach (string evento in new[] { "OnMouseDown", "OnMouseUp" })
				typeof(DataGrid).GetMethod(evento, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { m });
		}

		/// <summary>Typed into the host before PROFS: the profile dialog is driven as a user does. Empty, it is
		/// closed with "Seleziona" (the next typed line picks the profile); with the profile, its vertices and
		/// curves are listed, then the typed action: "modifica" adds a vertex, sets the first curve's radius to
		/// 3000 and opens the checks of vertex 1; "raccordi" sets all curves parabolic in "Imposta Raccordi";
		/// "normativa" confirms "Imposta Normativa". "Mantieni originale" is set as typed, then OK. Any other
		/// dialog prints its message and closes.</summary>
		[CommandMethod("PROVAPROFS")]
		public static void Prova()
		{
			Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
			bool mantieni = ed.GetString("Mantieni originale: ").StringResult == "si";
			string azione = ed.GetString("Azione: ").StringResult;
			Timer timer = new Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
				profiloForm p = f as profiloForm;
				if (f == null) return;
				timer.Stop();
				if (p == null)
				{
					FieldInfo testo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					Console.WriteLine("messaggio " + (testo == null ? f.Text : testo.GetValue(f)));
					f.Close();
					return;
				}
				DataTable vertici = Campo<DataTable>(p, "dataTableVertici"), raccordi = Campo<DataTable>(p, "dataTableRaccordi");
				if (vertici.Rows.Count == 0) { Campo<Button>(p, "buttonSeleziona").PerformClick(); timer.Start(); return; }
				Stampa("vertice", vertici, "N", "Progressiva", "Quota");
				Stampa("raccordo", raccordi, "N", "Tipo", "Raggio Ver");
				Timer dialogo = new Timer { Interval = 300 };
				dialogo.Tick += (s2, e2) =>
				{
					Form d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x != p);
					if (d == null) return;
					dialogo.Dispose();
					Console.WriteLine("dialogo " + d.GetType().Name + " " + d.Text);
					if (d is impostaRaccordiForm) ((impostaRaccordiForm)d).tipoRaccordo = 3112;
					d.DialogResult = DialogResult.OK;
				};
				dialogo.Start();
				if (azione == "raccordi") Campo<MenuItem>(p, "menuItemImpostaRaccordi").PerformClick();
				if (azione == "normativa") Campo<Button>(p, "buttonImpostaNormativa").PerformClick();
				if (azione == "modifica")
				{
					Campo<MenuItem>(p, "menuItemAggiungiVertice").PerformClick();
					raccordi.Rows[0]["Raggio Ver"] = 3000.0;
					DataGrid g = Campo<DataGrid>(p, "dataGridVertici");
					Clic(g, 1, g.TableStyles[0].GridColumnStyles.Count - 1);
				}
				Stampa("vertice", vertici, "N", "Progressiva", "Quota");
				Stampa("raccordo", raccordi, "N", "Tipo", "Raggio Ver");
				Campo<CheckBox>(p, "checkBoxMantieniOriginale").Checked = mantieni;
				Campo<Button>(p, "buttonOk").PerformClick();
				timer.Dispose();
			};
			timer.Start();
		}

		/// <summary>Runs the host on a copy of the example drawing with the typed input; returns what it printed.</summary>
		static string Host(string input, Func<string, string> disegno = null)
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
				File.Delete(copia);
				return output;
			}
		}

		/// <summary>The vertices of the profile the host printed as added (drawn).</summary>
		static string[] Disegnati(string output)
		{
			string riga = output.Split('\n').FirstOrDefault(r => r.StartsWith("added\t") && r.Contains("<o t=\"5002\"")) ?? "";
			return Regex.Matches(riga, "<v c=\"3107\" k=\"5\" p=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void ProfsListsThePickedProfileAndOkDrawsItWithTheEditsErasingTheOriginal()
		{
			string output = Host("PROVAPROFS\nno\nmodifica\nPROFS\n40\nQUIT\n");
			Assert.Contains("vertice 1 180 109.2", output);
			Assert.Contains("raccordo 1 Circ 2500", output);
			Assert.Contains("vertice 4 700 108", output);
			Assert.Contains("raccordo 1 Circ 3000", output);
			Assert.Contains("dialogo VerificheForm ", output);
			Assert.Equal(new[] { "2000,102,0", "2180,109.2,0", "2420,104.4,0", "2600,108,0", "2700,108,0" }, Disegnati(output));
			Assert.Matches("erased\t40\tCDOggetto", output);
		}

		[Fact]
		public void KeepingTheOriginalDrawsTheProfileAndLeavesThePickedOne()
		{
			string output = Host("PROVAPROFS\nsi\nmodifica\nPROFS\n40\nQUIT\n");
			Assert.Equal(5, Disegnati(output).Length);
			Assert.DoesNotContain("erased\t40\t", output);
		}

		[Fact]
		public void CurveSettingsMakeEveryCurveParabolic()
		{
			string output = Host("PROVAPROFS\nsi\nraccordi\nPROFS\n40\nQUIT\n");
			Assert.Contains("dialogo impostaRaccordiForm ", output);
			Assert.Contains("raccordo 1 Par 2500", output);
			Assert.Contains("raccordo 2 Par 4000", output);
		}

		[Fact]
		public void ConfirmedAlignmentNormSettingsRedrawTheAlignment()
		{
			string output = Host("PROVAPROFS\nsi\nnormativa\nPROFS\n40\nQUIT\n");
			Assert.Contains("dialogo NormativaTracciatoForm ", output);
			Assert.Matches("changed\t20\tCDOggetto", output);
		}

		[Fact]
		public void WithoutATitleBlockTheMessageShowsAndNoProfileDialog()
		{
			string output = Host("PROVAPROFS\nno\nmodifica\nPROFS\nQUIT\n", d => Regex.Replace(d, "\n30\tCDOggetto[^\n]*", ""));
			Assert.Contains("messaggio Nessun oggetto cartiglio attivo", output);
			Assert.DoesNotContain("vertice ", output);
		}
	}
}
