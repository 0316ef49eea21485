/*
 * Tests for the point cloud commands and their forms, run inside the host with its active
 * document. Each test writes its own cloud, scan or points file into a temporary folder, starts a
 * command and reads its form from CRunningFormReference. It then works the form's private
 * controls, found by field name through reflection, and checks the files, drawing entities or scan
 * data that result. Prompt input is queued with SendStringToExecute before the button that prompts
 * is clicked. Modal dialogs are answered from a timer armed before the click that opens them,
 * because that click blocks until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using PointCloudForm;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Quatania.Tests
{
	[Collection("PointCloud")]
	public class PointCloudTests
	{
		/// <summary>
		/// A single folder with a unique name is created when the type is first used and is shared
		/// by every test, so each test names its files differently (sel, tri, geo and so on).
		/// </summary>
		static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pcl" + Guid.NewGuid().ToString("N"))).FullName;

		/// <summary>A 5 x 5 grid, x and y 0..4, z = x / 2.</summary>
		static string Cloud(string name)
		{
			string file = Path.Combine(Dir, name + ".xyz");
			// x is the outer loop and y the inner one, giving 25 lines; z is written in invariant
			// culture so it always has a point, e.g. x 3, y 4 gives "3 4 1.5".
			File.WriteAllLines(file, from x in Enumerable.Range(0, 5) from y in Enumerable.Range(0, 5) select x + " " + y + " " + (x / 2.0).ToString(CultureInfo.InvariantCulture));
			return file;
		}

		/// <summary>A scan of 4 lines of 8 pixels, 45 degrees apart both ways, every range 10, reflectivity 10 * pixel.</summary>
		static string Scan(string name)
		{
			string file = Path.Combine(Dir, name + ".zfs");
			// Each data line holds 8 pairs of range and reflectivity, "10 0 10 10 … 10 70", and
			// the same line is repeated for all 4 lines.
			string data = string.Join(" ", Enumerable.Range(0, 8).Select(p => "10 " + 10 * p));
			File.WriteAllLines(file, new[] { "pixnum 8", "linenum 4", "horfrom 0", "horperpixel 45", "vertfrom -1.5707963", "vertperpixel 0.7853982", "maxrf 255", "data" }
				.Concat(Enumerable.Repeat(data, 4)));
			return file;
		}

		/// <summary>
		/// The open forms are copied into a list so callers can close forms while they iterate.
		/// </summary>
		static IEnumerable<Form> Open => System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
		/// <summary>
		/// SendStringToExecute queues the line with its newline on the active document, so it
		/// answers the next prompt rather than running at once.
		/// </summary>
		static void Type(string line) { Application.DocumentManager.MdiActiveDocument.SendStringToExecute(line + "\n", true, false, false); }
		/// <summary>
		/// Reads an instance field, public or not, by name; a missing name makes GetField return
		/// null, and the call then throws.
		/// </summary>
		static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o); }
		static void Click(object form, string button) { ((Button)F<Control>(form, button)).PerformClick(); }
		/// <summary>
		/// All descendants of c, depth first, each parent before its children.
		/// </summary>
		static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k))); }
		static List<T> Entities<T>() where T : Entity
		{
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				// Opens model space for reading and keeps only entities of type T; the transaction
				// is never committed because nothing is written.
				var ms = (BlockTableRecord)tr.GetObject(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForRead);
				return ms.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<T>().ToList();
			}
		}

		/// <summary>Answers the next modal window (file dialog or message box) as a user would, from a timer of this thread.</summary>
		static void OnNextDialog(Action<Form> act)
		{
			// Stops at the first modal form it finds, so each call answers one dialog only; it
			// must be called again for the next one.
			var t = new System.Windows.Forms.Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				Form d = Open.LastOrDefault(f => f.Modal);
				if (d == null) return;
				t.Stop();
				// If the dialog belongs to another thread, the action is marshalled to that
				// thread.
				if (d.InvokeRequired) d.Invoke(act, d); else act(d);
			};
			t.Start();
		}

		static void FileDialog(string path)
		{
			OnNextDialog(d =>
			{
				// Every editable combo box, which is where the file name goes, gets the path; then
				// the first button captioned Save or Open is clicked, so only dialogs with those
				// English captions are answered.
				foreach (ComboBox c in All(d).OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown)) c.Text = path;
				All(d).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			});
		}

		static void Pump(Func<bool> done)
		{
			// Pumps messages for at most 600 × 50 ms, about 30 seconds, and returns quietly on
			// timeout, leaving the failure to the caller's assertion.
			for (int i = 0; i < 600 && !done(); i++) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(50); }
		}

		/// <summary>Picks the cloud in the dialog through its select button, typing the cloud's file at the prompt.</summary>
		static void Pick(Form form, string button, string file)
		{
			// The file line is queued first, so the prompt that the click starts finds it waiting.
			Type(file);
			Click(form, button);
		}

		[Fact]
		public void SelectionSavedInPclsAppearsInPcleListAndIsExportedAsXyz()
		{
			string cloud = Cloud("sel");
			// Pcle opens the setter form and Pcls the selector; both are then taken from
			// CRunningFormReference.
			CPointCloudCommands.Pcle();
			CPointCloudCommands.Pcls();
			CSetterForm setter = CRunningFormReference.setterForm;
			CSelectorForm selector = CRunningFormReference.selectorForm;
			try
			{
				Pick(setter, "button_SelectEntity", cloud);
				Pick(selector, "button_Selection", cloud);
				// Turns the selection on, picks tab 2 and sets a thickness of 0.5 before saving it
				// as the first selection.
				F<CheckBox>(selector, "checkBox_OnOff").Checked = true;
				F<TabControl>(selector, "tabControl_Selection").SelectedIndex = 2;
				F<TextBox>(selector, "textBox_Thickness").Text = "0.5";
				Click(selector, "button_SaveSelection");

				ListView list = F<ListView>(setter, "listView_Selection");
				Assert.Equal(new[] { "Selezione 1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
				list.Items[0].Checked = true;
				string xyz = Path.Combine(Dir, "sel-out.xyz");
				// The save dialog is answered with the xyz path; it must be armed before the
				// export button, which blocks while the dialog is open.
				FileDialog(xyz);
				Click(setter, "button_Save_Ascii_Selection");
				// Only the five points with x 2 are exported: y 0 to 4, each with z 1 (2 / 2).
				Assert.Equal(Enumerable.Range(0, 5).Select(y => "2 " + y + " 1"), File.ReadAllLines(xyz));
			}
			finally
			{
				selector.Close();
				setter.Close();
			}
			// Once both forms are closed, GetIfCreated reports 0.
			Assert.Equal(0, CSetterForm.GetIfCreated());
		}

		[Fact]
		public void PcltTriangulatesTheTickedSelectionIntoFacesAndFinishes()
		{
			string cloud = Cloud("tri");
			// The selection is built through the selector's own API instead of its form: box 0,
			// thickness 2.5, then saved.
			var selector = new PointCloudSelector.CSelector();
			Type(cloud);
			selector.SelectEntityMgd();
			selector.SetDialogOnOffSelectionMgd(true);
			selector.SetActiveBoxMgd(0);
			selector.SetThicknessMgd(0, 2.5);
			selector.SaveSelectionMgd();
			// Faces already in the drawing are counted first, so only the new ones are checked.
			int faces = Entities<Face>().Count;

			CPointCloudCommands.Pclt();
			CTriangulatorForm form = CRunningFormReference.triangulatorForm;
			Pick(form, "button_SelectEntity", cloud);
			F<ListView>(form, "listView_Selection").Items[0].Checked = true;
			// Answers the next dialog by clicking its first button.
			OnNextDialog(d => All(d).OfType<Button>().First().PerformClick());
			Click(form, "button_Triangulate");
			// The thread form reference turns null when triangulation has finished.
			Pump(() => CRunningFormReference.triangulatorThreadForm == null);
			Assert.Null(CRunningFormReference.triangulatorThreadForm);
			form.Close();
			// The selection holds the 3 x 5 points with x 1..3: 2 x 4 cells of 2 triangles.
			Assert.Equal(faces + 16, Entities<Face>().Count);
		}

		[Fact]
		public void ZfgeoRototranslatesTheCloudByThePointsFile()
		{
			string cloud = Cloud("geo");
			Scan("geo");
			string points = Path.Combine(Dir, "geo.txt");
			// The points file has a header line, then the two laser stations and the support
			// point.
			File.WriteAllLines(points, new[] { "Nome;X;Y;Z", "Laser1;100;200;10.16", "Laser2;100;210;10.16", "Supporto;0;0;0" });
			CPointCloudCommands.Zfgeo();
			CGeorefForm form = CRunningFormReference.georefForm;
			Pick(form, "button_SelectEntity", cloud);
			// The prism height is subtracted from the lasers' Z: 10.16 − 0.16 gives the 10 checked
			// below.
			F<TextBox>(form, "textBoxprysmelev").Text = "0.16";
			FileDialog(points);
			// The file dialog is armed before buttonselfile, which opens it.
			Click(form, "buttonselfile");
			F<ToolStripButton>(form, "toolStripOk").PerformClick();
			// Ok closes the form, so GetIfCreated then reports 0.
			Assert.Equal(0, CGeorefForm.GetIfCreated());
			// Laser2 is north of Laser1: the scan's x axis turns to north, its origin goes to Laser1 less the prism.
			double[] p = PointCloudEngine.PcModel.Apply(Module1.Model("geo").Matrix, new double[] { 1, 0, 0 });
			// The scan's unit x point lands one unit north of Laser1: (100, 200 + 1, 10).
			Assert.Equal(new[] { 100.0, 201.0, 10.0 }, p.Select(v => Math.Round(v, 6)));
			// The model's first point is Laser1 at Z 10.
			Assert.Equal(new[] { 100.0, 200.0, 10.0 }, Module1.Model("geo").Points[0].Select(v => Math.Round(v, 6)));
		}

		[Fact]
		public void ZfgeoWithASupportPointTurnsThePickedTargetTowardsIt()
		{
			string cloud = Cloud("geo2");
			Scan("geo2");
			CPointCloudCommands.Zfgeo();
			CGeorefForm form = CRunningFormReference.georefForm;
			Pick(form, "button_SelectEntity", cloud);
			F<TextBox>(form, "textBoxprysmelev").Text = "0.16";
			DataGridView grid = F<DataGridView>(form, "dataGridViewgeo");
			// Rows 0, 1 and 2 get X 100 with Y 200, 210 and 190 in columns 1 and 2, written as
			// strings as a user would type them.
			foreach (var c in new[] { new[] { 0, 1, 100 }, new[] { 0, 2, 200 }, new[] { 1, 1, 100 }, new[] { 1, 2, 210 }, new[] { 2, 1, 100 }, new[] { 2, 2, 190 } })
				grid.Rows[c[0]].Cells[c[1]].Value = c[2].ToString();
			// The target picked in the panorama is image column 1, row 2: the scan point 45 degrees left of the start, level;
			// the lasers stand at Z 0, less the prism.
			OnNextDialog(d =>
			{
				// Calls the image's private click handler with column 1, row 2, as a click on the
				// panorama would.
				d.GetType().GetMethod("userControlImg1_EventLeftButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { null, new MyEventArgs { XPos = 1, YPos = 2 } });
				Click(d, "buttonOk");
			});
			F<ToolStripButton>(form, "toolStripOk").PerformClick();
			double[] p = PointCloudEngine.PcModel.Apply(Module1.Model("geo2").Matrix, new double[] { 1, 0, 0 });
			// Each of x and y drops by 0.7071 from 100 and 200, and z is 0 less the 0.16 prism.
			Assert.Equal(new[] { 99.2929, 199.2929, -0.16 }, p.Select(v => Math.Round(v, 4)));
		}

		[Fact]
		public void ZfpicDrawsThePickedScanPointIntoTheDrawing()
		{
			string scan = Scan("pic");
			CPointCloudCommands.Zfpic();
			// Zfpic's form is not kept in CRunningFormReference, so the last open one of its type
			// is taken.
			Form form = Open.OfType<CPointCloud_PickForm>().Last();
			FileDialog(scan);
			Click(form, "buttonselfile");
			// The bitmap is written next to the scan, named after it: pic.bmp.
			Click(form, "buttonCreateBmp");
			Assert.True(File.Exists(Path.Combine(Dir, "pic.bmp")));
			int points = Entities<DBPoint>().Count;
			// Image column 1, row 2 is line 1, pixel 2: the horizontal ray at 45 degrees, 10 away.
			form.GetType().GetMethod("userControlImg1_EventLeftButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { null, new MyEventArgs { XPos = 1, YPos = 2 } });
			// The click has already written the point and the text box, so the form can be closed
			// before both are checked.
			form.Close();
			// Comma separators are turned into points so the check holds in any culture; 10 × cos
			// 45° gives 7.071.
			Assert.Equal("7.071  7.071  0.000", F<TextBox>(form, "textBox_xyz").Text.Replace(',', '.'));
			Assert.Equal(points + 1, Entities<DBPoint>().Count);
		}

		[Fact]
		public void ParamFormWritesItsFiltersBackIntoTheScan()
		{
			var dizf = Dizfs_namespaceMgd.IDizfFactoryMgd.getFactory().getDizf();
			string scan = Scan("par");
			// GetGeneralData returns 1 once the scan's header has been read.
			Assert.Equal(1, dizf.GetGeneralData(scan));
			Zfscloud.IProcessingParam param = Zfscloud.ProcParamFactory.getProcessingParam(dizf);
			using (var form = new Zfscloud.ParamForm(scan, ref param))
			{
				form.Show();
				var filter = F<DataGridView>(form, "gridfilter");
				// Filter row 0, column 1 becomes the minimum distance, and row 1, column 2 the
				// maximum reflectivity, as the checks after the form show.
				filter.Rows[0].Cells[1].Value = "2.5";
				filter.Rows[1].Cells[2].Value = "200";
				F<TextBox>(form, "textBoxpixel").Text = "2";
				// With a pixel step of 2, the 8 × 4 scan is expected to give a total of 16.
				Assert.Equal("16", F<TextBox>(form, "textBoxtotalpix").Text);
				// Importing closes the form with OK and writes the values back into dizf and
				// param.
				F<ToolStripButton>(form, "toolStripImpButton").PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal(2.5, dizf.Getmindist());
			Assert.Equal(200, dizf.Getmaxrf());
			Assert.Equal(2, dizf.Getpixsamp());
			Assert.Equal(1, param.getApplyFilter());
		}

		[Fact]
		public void ParamFormOpensOnAScanWithAZeroStep()
		{
			string scan = Scan("par0");
			// Puts a zero pixel step in front of the scan's header; the form must still open and
			// show 0 as the total.
			File.WriteAllLines(scan, new[] { "pixsamp 0" }.Concat(File.ReadAllLines(scan)));
			var dizf = Dizfs_namespaceMgd.IDizfFactoryMgd.getFactory().getDizf();
			Assert.Equal(1, dizf.GetGeneralData(scan));
			Zfscloud.IProcessingParam param = Zfscloud.ProcParamFactory.getProcessingParam(dizf);
			using (var form = new Zfscloud.ParamForm(scan, ref param))
				Assert.Equal("0", F<TextBox>(form, "textBoxtotalpix").Text);
		}

		[Fact]
		public void ParamFormLeavesTheScanAsItWasOnCancelAndWithoutFilter()
		{
			var dizf = Dizfs_namespaceMgd.IDizfFactoryMgd.getFactory().getDizf();
			dizf.GetGeneralData(Scan("par2"));
			Zfscloud.IProcessingParam param = Zfscloud.ProcParamFactory.getProcessingParam(dizf);
			// Cancels first with the filter ticked, then imports with it unticked, both on the
			// same dizf and param.
			foreach (string button in new[] { "toolStripCancButton", "toolStripImpButton" })
				using (var form = new Zfscloud.ParamForm("par2.zfs", ref param))
				{
					form.Show();
					F<DataGridView>(form, "gridfilter").Rows[0].Cells[1].Value = "2.5";
					F<TextBox>(form, "textBoxline").Text = "3";
					F<CheckBox>(form, "checkBoxfilt").Checked = button == "toolStripCancButton";
					F<ToolStripButton>(form, button).PerformClick();
					// Cancel is expected to give DialogResult.No, import to give OK.
					Assert.Equal(button == "toolStripCancButton" ? DialogResult.No : DialogResult.OK, form.DialogResult);
				}
			// Neither pass leaves the 2.5 distance, while the line step 3 from the import is kept
			// and the filter stays off.
			Assert.Equal(0, dizf.Getmindist());
			Assert.Equal(3, dizf.Getlinesamp());
			Assert.Equal(0, param.getApplyFilter());
		}

		[Theory]
		[InlineData("L1;10.5;20.0;3.2", "10.5", "20.0", "3.2")]
		[InlineData("L1\t1\t2\t3\tprisma", "1", "2", "3")]
		[InlineData("L1|-1*2,3.5", "-1", "2", "3.5")]
		public void PointsFileSkipsItsHeaderAndSplitsOnAnySeparator(string line, string x, string y, string z)
		{
			string file = Path.Combine(Dir, "pts.txt");
			// The first line is skipped as a header, so the tested line gives the first laser, L2
			// the second, and S the support.
			File.WriteAllLines(file, new[] { "Laser1;1;1;1", line, "L2;4;5;6", "S;7;8;9" });
			string[] l1 = new string[3], l2 = new string[3], sta = new string[3];
			Assert.True(CGeorefForm.ReadPointsFile(file, ref l1, ref l2, ref sta));
			Assert.Equal(new[] { x, y, z }, l1);
			Assert.Equal(new[] { "7", "8", "9" }, sta);
			// A file that doesn't exist makes ReadPointsFile return false.
			Assert.False(CGeorefForm.ReadPointsFile(file + ".none", ref l1, ref l2, ref sta));
		}

		[Theory]
		[InlineData(200, 50, 350, 200)]
		[InlineData(1200, 50, 451, 200)]
		public void PanoramaPixelMapsToTheScanHalfTurnAndBack(int imgX, int imgY, int pixel, int line)
		{
			string file = Path.Combine(Dir, "big.zfs");
			// An 800 × 1000 scan header with no data lines; only the geometry is needed for the
			// mapping.
			File.WriteAllLines(file, new[] { "pixnum 800", "linenum 1000", "horfrom 0", "horperpixel 0.18", "vertfrom 0", "vertperpixel 0.00785", "data" });
			var dizf = Dizfs_namespaceMgd.IDizfFactoryMgd.getFactory().getDizf();
			dizf.GetGeneralData(file);
			int p = 0, l = 0, x = 0, y = 0;
			CGeorefForm.GetImg2ZfMap(imgX, imgY, dizf, ref p, ref l);
			CGeorefForm.GetZf2ImgMap(pixel, line, dizf, ref x, ref y);
			Assert.Equal(new[] { pixel, line, imgX, imgY }, new[] { p, l, x, y });
		}

		[Theory]
		[InlineData("1500", 1500u)]
		[InlineData("0", 2000u)]
		[InlineData("-5", 2000u)]
		[InlineData("molti", 2000u)]
		public void PcleMaxVisiblePointsFallsBackTo2000(string text, uint expected)
		{
			string cloud = Cloud("max");
			CPointCloudCommands.Pcle();
			CSetterForm form = CRunningFormReference.setterForm;
			Pick(form, "button_SelectEntity", cloud);
			// Any text that is not a positive number, as 0, −5 or a word, is expected to leave the
			// setter at 2000.
			F<TextBox>(form, "textBox_NMAXPV").Text = text;
			Assert.Equal(expected, F<PointCloudSetter.CSetter>(form, "entitySetter").GetMaxNumPointsInsideVportMgd());
			form.Close();
		}
	}
}
