using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.Normative;
using Quatania.PaletteNormativaTracciato;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
	[Collection("Engine")]
	public class NormsTests
	{
		static readonly string Esempio = Path.Combine(Path.GetDirectoryName(new Uri(typeof(NormsTests).Assembly.CodeBase).LocalPath), "..", "..", "example", "strada.dwg");

		/// <summary>The example drawing's objects in the engine, as the host module loads them; the alignment's id.</summary>
		static IObjectIdMgd Disegno()
		{
			Database db = new Database(false, true);
			db.ReadDwgFile(Esempio, FileShare.Read, true, "");
			CDEngineHost.EngineHost.CaricaDisegno(db);
			CDProjectManager.inizializza(IntPtr.Zero);
			IObjectIdMgd id = CADFactoryClass.GetFactory(CadType.Autocad).GetNewCADObjectId();
			id.setFromInt64(20);
			return id;
		}

		static int Piattaforme(ITracciato_0810 t)
		{
			int n = 0;
			for (IPiattaformaIterator_8 p = t.getPiattaformaIterator(); p.isValido(); p.next()) n++;
			return n;
		}

		static T Trova<T>(Control c, string nome) where T : Control { return (T)c.Controls.Find(nome, true).Single(); }

		/// <summary>The palette tab shows the alignment's platforms; chainages typed in the new row one after another each add a
		/// platform, Delete on a row removes it. A message box (a chainage refused) is closed after 10 s, so the test fails, not hangs.</summary>
		[Fact]
		public void PlatformsTypedInTheNewRowOneAfterAnotherAreAddedAndADeletedRowRemoved()
		{
			IObjectIdMgd id = Disegno();
			ITracciato_0810 trac = (ITracciato_0810)ITracciatoFactoryMgd.getFactory(0).getTracciato(0);
			trac.caricaDaId(20);
			int prima = Piattaforme(trac);
			using (Form form = new Form { Size = new System.Drawing.Size(320, 700) })
			{
				PaletteNormativa pal = new PaletteNormativa { Dock = DockStyle.Fill };
				form.Controls.Add(pal);
				form.Show();
				pal.aggiorna(id);
				Application.DoEvents();
				DataGridView grid = Trova<DataGridView>(pal, "piattaformeGrid");
				Assert.Equal(prima + 1, grid.Rows.Count);

				Timer guardia = new Timer { Interval = 10000 };
				guardia.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != form).ToList()) f.Close(); };
				guardia.Start();
				foreach (string prog in new[] { "150", "450" })
				{
					grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];
					grid.BeginEdit(true);
					((IDataGridViewEditingControl)grid.EditingControl).EditingControlFormattedValue = prog;
					grid.NotifyCurrentCellDirty(true);
					grid.EndEdit();
					Application.DoEvents();
				}
				guardia.Dispose();
				Assert.Equal(prima + 2, Piattaforme(trac));

				grid.CurrentCell = grid.Rows[1].Cells[0];
				grid.Rows[1].Selected = true;
				typeof(DataGridView).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
				Application.DoEvents();
				Assert.Equal(prima + 1, Piattaforme(trac));
				Assert.Equal(prima + 2, grid.Rows.Count);
			}
		}

		/// <summary>The dialog edits a copy: the left lane count changed and confirmed comes back in a new norm, the caller's stays as it was.</summary>
		[Fact]
		public void NormaFactoryEditsACopyAndReturnsItOnOK()
		{
			Disegno();
			INormaMgd norma = (INormaMgd)INormaFactoryMgd.getFactory(0).getNorma((int)TIPONORMA.ITADM2001), data = norma;
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Name == "FormImpostaNormative");
				if (f == null) return;
				timer.Stop();
				try
				{
					DataGrid corsie = Trova<DataGrid>(f, "dataGridCorsiaSx");
					corsie[0, 2] = "2";
					Trova<Button>(f, "buttonOK").PerformClick();
				}
				finally { f.Close(); }
			};
			timer.Start();
			Assert.Equal(DialogResult.OK, ImpostaNormative.ImpostaNormativaFactory(ref norma));
			DatoMgd d = new DatoMgd();
			norma.getDato(103, d);
			Assert.Equal(2, d.intero);
			data.getDato(103, d);
			Assert.Equal(1, d.intero);
		}
	}
}
