/*
 * Tests the KML exporter, the converter it uses, its coordinate transformation and the KML
 * importer form, all inside the running drawing host. Aggiungi appends entities to model space,
 * and their returned ids are typed into the exporter's selection prompt through
 * SendStringToExecute together with a coordinate system name. Rispondi's timer answers the save
 * dialog and closes message boxes while the code runs. The written file is then parsed with LINQ
 * to XML under the KML 2.1 namespace. The import tests open a file through the form's own button
 * handler and read its tree and the new model-space entities.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using KmlConverter;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
	public class KmlTests
	{
		/// <summary>
		/// Every element name is looked up in this namespace, so elements in any other namespace
		/// would not be matched.
		/// </summary>
		static readonly XNamespace K = "http://earth.google.com/kml/2.1";
		/// <summary>
		/// Covers public and private members, both instance and static, which the tests reach on
		/// forms, dialogs and ge_exp.Main.
		/// </summary>
		static readonly BindingFlags Tutti = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static Document Doc => Application.DocumentManager.MdiActiveDocument;
		static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(KmlTests).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// Test data lives in data/kml, one folder above the build folder.
		/// </summary>
		static string Dati(string file) => Path.GetFullPath(Path.Combine(Bin, "..", "data", "kml", file));

		[DllImport("libdl.so.2")]
		static extern IntPtr dlopen(string file, int mode);

		/// <summary>The runner shadow-copies the assemblies away from the native stand-ins beside them:
		/// loaded here first, they are found by name.</summary>
		static KmlTests()
		{
			// Each library is opened by full path before managed code calls into it, so later
			// loads by name find the copy already loaded.
			foreach (string lib in new[] { "libTestDll2005.so", "libGestSistCoordinate.so", "libGestioneDbAcad.arx.so", "libgeKML.so" })
				dlopen(Path.Combine(Bin, lib), 0x102);
		}
		/// <summary>
		/// Reflection on a derived type does not return the private fields of its base class, so
		/// for any FileDialog the lookup is made on FileDialog itself.
		/// </summary>
		static object Campo(object o, string nome) => (o is FileDialog ? typeof(FileDialog) : o.GetType()).GetField(nome, Tutti).GetValue(o);
		/// <summary>
		/// Calls an event handler such as buttonOpen_Click the way a click would, with a null
		/// sender and empty arguments.
		/// </summary>
		static void Chiama(object o, string metodo) => o.GetType().GetMethod(metodo, Tutti).Invoke(o, new object[] { null, EventArgs.Empty });

		/// <summary>While the code runs, answers its file dialog with the file and closes its message boxes.</summary>
		static Timer Rispondi(string file)
		{
			Timer t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				// ToList copies the visible forms first, because closing a message box changes
				// OpenForms while it is being enumerated.
				foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
					if (f.GetType().GetField("owner", Tutti)?.GetValue(f) is FileDialog fd)
					{
						((ComboBox)Campo(fd, "fileNameComboBox")).Text = file;
						((Button)Campo(fd, "openSaveButton")).PerformClick();
					}
					else if (f.GetType().Name == "MessageBoxForm") f.Close();
			};
			t.Start();
			// Callers dispose the timer in a using block, which stops the ticks once the code
			// under test returns.
			return t;
		}

		static long Aggiungi(Entity e)
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				BlockTable bt = (BlockTable)tr.GetObject(Doc.Database.BlockTableId, OpenMode.ForRead);
				ObjectId id = ((BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(e);
				tr.Commit();
				// The id is returned as the number of its old pointer, the form in which the tests
				// type it into the exporter's selection prompt.
				return id.OldIdPtr.ToInt64();
			}
		}

		static List<Entity> ModelSpace()
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				BlockTable bt = (BlockTable)tr.GetObject(Doc.Database.BlockTableId, OpenMode.ForRead);
				// Entities are listed in model-space order, so the entities an import adds are
				// those after the count taken before it.
				return ((BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)).Cast<ObjectId>()
					.Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
			}
		}

		/// <summary>Runs the export, which sets the thread's culture from Language.set, and puts the culture back.</summary>
		static void Esporta(Action esporta)
		{
			// Both cultures are saved before the export changes the current thread's, so later
			// tests do not run under the export's culture.
			CultureInfo ui = CultureInfo.CurrentUICulture, c = CultureInfo.CurrentCulture;
			try { esporta(); }
			finally { System.Threading.Thread.CurrentThread.CurrentUICulture = ui; System.Threading.Thread.CurrentThread.CurrentCulture = c; }
		}

		/// <summary>
		/// Takes the first "lon,lat,alt" tuple of a coordinates text and parses it with the
		/// invariant culture, so dots read as decimal points whatever the current culture.
		/// </summary>
		static double[] Coord(string testo) => testo.Trim().Split(' ')[0].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

		[Fact]
		public void GeExpWritesTheSelectedEntitiesAsKml21OneFolderPerLayerInWgs84()
		{
			// The point and the line's start lie in ITALY-E coordinates; the test expects the
			// point at about 12.4924° east, 41.8902° north.
			long punto = Aggiungi(new DBPoint(new Point3d(2311966.462, 4640636.377, 0)) { Layer = "Punti", ColorIndex = 1 });
			Polyline pl = new Polyline { Layer = "Assi", ColorIndex = 3 };
			pl.AddVertexAt(0, new Point2d(2311966.462, 4640636.377), 0, 0, 0);
			pl.AddVertexAt(1, new Point2d(2312640, 4641730), 0, 0, 0);
			long linea = Aggiungi(pl);
			long testo = Aggiungi(new DBText { Position = new Point3d(2312640, 4641730, 0), TextString = "Colosseo", Layer = "Testi", ColorIndex = 5 });
			long mtesto = Aggiungi(new MText { Location = new Point3d(2312640, 4641730, 0), Contents = "Via\\PRoma", Layer = "Testi", ColorIndex = 5 });
			string kml = Path.Combine(Path.GetTempPath(), "geexp_test.kml");
			File.Delete(kml);
			// The queued input answers the exporter: first the four ids as the selection, then
			// ITALY-E as the drawing's coordinate system.
			Doc.SendStringToExecute(punto + " " + linea + " " + testo + " " + mtesto + "\nITALY-E\n", false, false, false);
			using (Rispondi(kml))
				Esporta(() => Quatania.ge_exp.Main.Start());

			XElement doc = XDocument.Load(kml).Root.Element(K + "Document");
			// One folder per layer, in the order the layers' entities were added.
			Assert.Equal(new[] { "Punti", "Assi", "Testi" }, doc.Elements(K + "Folder").Select(f => f.Element(K + "name").Value));
			double[] p = Coord(doc.Descendants(K + "Point").First().Element(K + "coordinates").Value);
			Assert.Equal(12.4924, p[0], 5);
			Assert.Equal(41.8902, p[1], 5);
			XElement linePl = doc.Descendants(K + "LineString").Single().Parent;
			Assert.Equal("#" + doc.Elements(K + "Style").Single().Attribute("id").Value, linePl.Element(K + "styleUrl").Value);
			Assert.All(doc.Descendants(K + "Placemark"), x => Assert.Equal("true", x.Element(K + "visibility").Value));
			// The MText paragraph break \P comes out as <br/> in its placemark name.
			Assert.Equal(new[] { "Colosseo", "Via<br/>Roma" }, doc.Elements(K + "Folder").Last().Elements(K + "Placemark").Select(x => x.Element(K + "name").Value));
		}

		[Fact]
		public void GeExpWritesABlockWhoseNameIsShorterThanItsMarkerAsAPlacemark()
		{
			ObjectId palo;
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				// An empty block definition named PALO is added, then inserted at the same point
				// as the first test's DBPoint.
				BlockTableRecord r = new BlockTableRecord { Name = "PALO" };
				palo = ((BlockTable)tr.GetObject(Doc.Database.BlockTableId, OpenMode.ForWrite)).Add(r);
				tr.AddNewlyCreatedDBObject(r, true);
				tr.Commit();
			}
			long blocco = Aggiungi(new BlockReference(new Point3d(2311966.462, 4640636.377, 0), palo));
			string kml = Path.Combine(Path.GetTempPath(), "geexp_palo.kml");
			File.Delete(kml);
			Doc.SendStringToExecute(blocco + "\nITALY-E\n", false, false, false);
			using (Rispondi(kml))
				Esporta(() => Quatania.ge_exp.Main.Start());

			XElement pm = XDocument.Load(kml).Descendants(K + "Placemark").Single();
			// The placemark's description carries the block name after "Nome: ".
			Assert.Equal("Nome: PALO", pm.Element(K + "description").Value);
			Assert.Equal(12.4924, Coord(pm.Descendants(K + "coordinates").Single().Value)[0], 5);
		}

		[Fact]
		public void CreateFileKmlWritesEachEntityKindInKml21Order()
		{
			coord a = new coord("12.1", "41.1", "0"), b = new coord("12.2", "41.2", "0"), c = new coord("12.2", "41.1", "0");
			baseEntity testo = new pointEntity(new[] { a }), blocco = new pointEntity(new[] { b }), linea = new lineEntity(new[] { a, b });
			// The k_textIdf and k_blockrefIdf prefixes mark an entity as text or as a block
			// reference. The text's placemark is named after what follows the prefix, and the
			// block's placemark is styled through the StyleMap.
			testo.setDesc(KmlConverter.KmlConverter.k_textIdf + "Pompa");
			blocco.setDesc(KmlConverter.KmlConverter.k_blockrefIdf + "Nome: CDPUNTO");
			// A closed ring that ends where it starts, at a.
			baseEntity faccia = new polygonEntity(new[] { a, b, c, a }, new[] { 0 });
			foreach (baseEntity e in new[] { testo, blocco, linea, faccia }) e.setLayer("L");
			string file = Path.Combine(Path.GetTempPath(), "kinds.kml");
			new KmlConverter.KmlConverter(new[] { testo, blocco, linea, faccia }).createFileKml(file);

			XElement doc = XDocument.Load(file).Root.Element(K + "Document");
			Assert.Equal("kml", doc.Parent.Name.LocalName);
			// The header elements come first, then one StyleMap and four Styles, then the single
			// folder for layer L.
			Assert.Equal(new[] { "name", "visibility", "open", "description", "StyleMap", "Style", "Style", "Style", "Style", "Folder" },
				doc.Elements().Select(e => e.Name.LocalName));
			XElement[] pm = doc.Element(K + "Folder").Elements(K + "Placemark").ToArray();
			Assert.Equal("Pompa", pm[0].Element(K + "name").Value);
			Assert.Equal("#" + doc.Element(K + "StyleMap").Attribute("id").Value, pm[1].Element(K + "styleUrl").Value);
			Assert.Equal(new[] { "normal", "highlight" }, doc.Element(K + "StyleMap").Elements(K + "Pair").Select(x => x.Element(K + "key").Value));
			// The color is compared upper-cased, so the case the converter writes it in does not
			// matter.
			Assert.Equal("FFEC0EC0", doc.Descendants(K + "LineStyle").First().Element(K + "color").Value.ToUpperInvariant());
			Assert.NotNull(pm[2].Element(K + "LineString"));
			Assert.Equal("12.1,41.1,0 12.2,41.2,0 12.2,41.1,0 12.1,41.1,0",
				pm[3].Element(K + "MultiGeometry").Element(K + "Polygon").Element(K + "outerBoundaryIs").Element(K + "LinearRing").Element(K + "coordinates").Value);
		}

		static double[] Trasforma(string da, string a, double x, double y, double z)
		{
			// The system names are passed as StringBuilders, and the transformed x, y and z are
			// read back from the same array after the call.
			object[] arg = { new System.Text.StringBuilder(da), new System.Text.StringBuilder(a), x, y, z };
			typeof(Quatania.ge_exp.Main).GetMethod("Trasforma", Tutti).Invoke(null, arg);
			return new[] { (double)arg[2], (double)arg[3], (double)arg[4] };
		}

		[Fact]
		public void TrasformaGivesTheKnownUtmPointAndComesBackFromGaussBoaga()
		{
			double[] utm = Trasforma("WGS84", "WGS84-UTM32", 9, 45, 0);
			// Longitude 9° is the central meridian of UTM zone 32, so the easting is exactly the
			// 500000 m false easting.
			Assert.Equal(500000, utm[0], 3);
			Assert.Equal(4982950.400, utm[1], 3);
			double[] gb = Trasforma("WGS84", "ITALY-E", 12.4924, 41.8902, 50);
			// The round trip goes back from ITALY-E to WGS84 and must give the start point to 7
			// decimals and the height to 2.
			double[] back = Trasforma("ITALY-E", "WGS84", gb[0], gb[1], gb[2]);
			Assert.Equal(2311966, gb[0], 0);
			Assert.Equal(new[] { 12.4924, 41.8902 }, back.Take(2).Select(v => Math.Round(v, 7)));
			Assert.Equal(50, back[2], 2);
		}

		static KMLimport.Form1 ApriFile(string file)
		{
			// The project manager is set up before the form is created.
			CDProjectManager.inizializza(IntPtr.Zero);
			KMLimport.Form1 form = new KMLimport.Form1();
			form.Show();
			using (Rispondi(file))
				Chiama(form, "buttonOpen_Click");
			return form;
		}

		[Theory]
		[InlineData("strade.kml")]
		[InlineData("strade.kmz")]
		public void ImportDrawsThePlacemarksOfTheFileAsCdpuntoBlocksAndA3dPolyline(string file)
		{
			KMLimport.Form1 form = ApriFile(Dati(file));
			TreeView tree = (TreeView)Campo(form, "treeView1");
			// The tree's levels are the file, the document inside it, and its folder, as the next
			// assertion shows.
			TreeNode cartella = tree.Nodes[0].Nodes[0].Nodes[0];
			Assert.Equal(new[] { file, "strade", "Rilievo" }, new[] { tree.Nodes[0].Text, tree.Nodes[0].Nodes[0].Text, cartella.Text });
			Assert.Equal(new[] { "P1", "P2", "Asse" }, cartella.Nodes.Cast<TreeNode>().Select(n => n.Text));
			// All three placemarks are checked before the import.
			foreach (TreeNode n in cartella.Nodes) n.Checked = true;
			int prima = ModelSpace().Count;
			// The timer closes any message box the import shows.
			using (Rispondi(""))
				Chiama(form, "buttonImport_Click");

			List<Entity> nuove = ModelSpace().Skip(prima).ToList();
			BlockReference[] blocchi = nuove.OfType<BlockReference>().Where(b => b.Name == "CDPUNTO").ToArray();
			Assert.Equal(2, blocchi.Length);
			// The placemarks land in ITALY-E coordinates near the export test's point, within 0.1
			// of the expected values.
			Assert.Equal(2311966.46, blocchi[0].Position.X, 0.1);
			Assert.Equal(4640636.38, blocchi[0].Position.Y, 0.1);
			// The blocks are put on a layer named after the KML folder.
			Assert.Equal("Rilievo", blocchi[0].Layer);
			Assert.Single(nuove.OfType<Polyline3d>());
		}

		[Fact]
		public void AFileThatIsNotKmlFillsNoTreeAndAnExportWithoutASystemWritesNothing()
		{
			string file = Path.Combine(Path.GetTempPath(), "nonkml.kmz");
			// The text starts with the ZIP local-file signature but is not an archive.
			File.WriteAllText(file, "PK\u0003\u0004 not a zip");
			KMLimport.Form1 form = ApriFile(file);
			Assert.Empty(((TreeView)Campo(form, "treeView1")).Nodes);
			// Import stays disabled when nothing was loaded.
			Assert.False(((Button)Campo(form, "buttonImport")).Enabled);
			form.Close();

			long punto = Aggiungi(new DBPoint(new Point3d(1, 2, 0)) { ColorIndex = 1 });
			Quatania.ge_exp.Main main = new Quatania.ge_exp.Main();
			// NESSUNO is given as the coordinate system; the export then writes nothing, and its
			// save form is never created.
			Doc.SendStringToExecute(punto + "\nNESSUNO\n", false, false, false);
			Esporta(main.kmlGenerate);
			Assert.Null(Campo(main, "formsave"));
		}
	}
}
