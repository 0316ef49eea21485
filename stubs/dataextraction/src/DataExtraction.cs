// Stands in for the CAD host's data-extraction engine (Autodesk.AutoCAD.DataExtraction), with only the
// members that the wizard and the command-line extraction (003) call. It reads the block references of
// the host stand-in's drawings (the current one, or other drawing files of its format), each with its
// general properties and attribute values, into a table of one row a block reference; a block report
// groups those rows by block, lets blocks and columns be chosen, filtered and renamed, and assembles the
// report tables; templates (.blk) are plain XML files of this stand-in; output goes to Csv or Txt files.
// It does not: read external references (the host stand-in has none), dynamic-block properties, block
// preview images, or write Xls and Mdb files (they need a database driver that this machine lacks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DataExtraction
{
	[Flags]
	public enum PropertyFlags { None = 0, Show = 1, Checked = 2, Selected = 4, ReadOnly = 8, System = 16 }

	[Flags]
	public enum ExtractFlags { ExtractFromExternalRefs = 1, ExtractFromNestedBlocks = 2 }

	public interface IDxValueFormatter { object Format(object value); }

	/// <summary>Shows a block by its alias: the table maps block names to aliases.</summary>
	public class DxAliasFormatter : IDxValueFormatter
	{
		public Hashtable Hashtable { get; } = new Hashtable();
		public object Format(object value) => value != null && Hashtable.ContainsKey(value) ? Hashtable[value] : value;
	}

	/// <summary>The values a column keeps; a value outside the list is filtered out.</summary>
	public interface IDxValueListFilter : IEnumerable
	{
		int Count { get; }
		bool IsOk(object value);
	}

	public class DxValueListFilter : IDxValueListFilter
	{
		private readonly List<string> _valori = new List<string>();
		public int Count => _valori.Count;
		public void Add(string value) { if (!_valori.Contains(value)) _valori.Add(value); }
		public bool IsOk(object value) => _valori.Contains(Convert.ToString(value, CultureInfo.InvariantCulture));
		public IEnumerator GetEnumerator() => _valori.GetEnumerator();
	}

	public interface IDxColumn
	{
		string ColumnName { get; }
		string DisplayName { get; }
		string DisplayNameAlias { get; set; }
		string ExtractorName { get; }
		PropertyFlags Flags { get; set; }
		IDxValueListFilter ValueFilter { get; set; }
		IDxValueFormatter ValueFormatter { get; set; }
	}

	internal class DxColumn : IDxColumn
	{
		public string ColumnName { get; internal set; }
		public string DisplayName { get; internal set; }
		public string DisplayNameAlias { get; set; }
		public string ExtractorName { get; internal set; }
		public PropertyFlags Flags { get; set; }
		public IDxValueListFilter ValueFilter { get; set; }
		public IDxValueFormatter ValueFormatter { get; set; }
	}

	public interface IDxColumns : IEnumerable
	{
		IDxColumn this[string columnName] { get; }
		int Count { get; }
		void Add(IDxColumn column);
		void Insert(int index, IDxColumn column);
		void Remove(IDxColumn column);
		bool Contains(string columnName);
	}

	public class DxColumns : IDxColumns
	{
		private readonly List<IDxColumn> _colonne;
		public DxColumns() : this(0) { }
		public DxColumns(int capacity) { _colonne = new List<IDxColumn>(capacity); }
		public IDxColumn this[string columnName] => _colonne.FirstOrDefault(c => c.ColumnName == columnName);
		public int Count => _colonne.Count;
		public void Add(IDxColumn column) { _colonne.Add(column); }
		public void Insert(int index, IDxColumn column) { _colonne.Insert(index, column); }
		public void Remove(IDxColumn column) { _colonne.Remove(column); }
		public bool Contains(string columnName) => this[columnName] != null;
		public IEnumerator GetEnumerator() => _colonne.ToList().GetEnumerator();
	}

	public interface IDxSet
	{
		void Add(object item);
		void Clear();
	}

	/// <summary>The drawings to extract from: file names, or open drawings' databases.</summary>
	public interface IDxDrawingList : IDxSet, ICollection
	{
		bool CurrentDwgOnly { get; set; }
		void Add(string fileName);
	}

	internal class DxDrawingList : IDxDrawingList
	{
		internal readonly ArrayList Voci = new ArrayList();
		public bool CurrentDwgOnly { get; set; }
		public void Add(string fileName) { Voci.Add(fileName); }
		public void Add(object item) { Voci.Add(item); }
		public void Clear() { Voci.Clear(); }
		public int Count => Voci.Count;
		public object SyncRoot => Voci.SyncRoot;
		public bool IsSynchronized => false;
		public void CopyTo(Array array, int index) { Voci.CopyTo(array, index); }
		public IEnumerator GetEnumerator() => Voci.GetEnumerator();
	}

	/// <summary>Walks the objects to extract from one drawing.</summary>
	public interface IDxDwgObjectEnumerator : IEnumerator
	{
		void Attach(Database database, ExtractFlags flags);
	}

	/// <summary>The block references of a drawing's model space (and, with nested blocks, those inside their
	/// definitions), or only the picked ones of the current drawing.</summary>
	public class DxBlockReferenceEnumerator : IDxDwgObjectEnumerator
	{
		private readonly ObjectIdCollection _scelti;
		private List<ObjectId> _id = new List<ObjectId>();
		private int _posizione = -1;

		public DxBlockReferenceEnumerator() { }
		public DxBlockReferenceEnumerator(ObjectIdCollection blockReferenceIds)
		{
			_scelti = blockReferenceIds;
			foreach (ObjectId id in blockReferenceIds) _id.Add(id);
		}

		public bool IsSelectedObjectsMode => _scelti != null;
		internal IEnumerable<ObjectId> Scelti => _scelti.Cast<ObjectId>();

		public void Attach(Database database, ExtractFlags flags)
		{
			List<ObjectId> radici = new List<ObjectId>();
			_id = new List<ObjectId>();
			using (Transaction tr = database.TransactionManager.StartTransaction())
			{
				if (_scelti != null) { foreach (ObjectId id in _scelti) if (id.Database == database) radici.Add(id); }
				else
				{
					BlockTable bt = (BlockTable)tr.GetObject(database.BlockTableId, OpenMode.ForRead);
					foreach (ObjectId id in (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)) radici.Add(id);
				}
				foreach (ObjectId id in radici) Aggiungi(tr, id, (flags & ExtractFlags.ExtractFromNestedBlocks) != 0);
				tr.Commit();
			}
			Reset();
		}

		private void Aggiungi(Transaction tr, ObjectId id, bool annidati)
		{
			BlockReference br = id.IsValid && !id.IsErased ? tr.GetObject(id, OpenMode.ForRead) as BlockReference : null;
			if (br == null || _id.Contains(id)) return;
			_id.Add(id);
			if (annidati)
				foreach (ObjectId figlio in (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForRead)) Aggiungi(tr, figlio, true);
		}

		public object Current => _id[_posizione];
		public bool MoveNext() => ++_posizione < _id.Count;
		public void Reset() { _posizione = -1; }
	}

	/// <summary>What to extract: drawings, objects, flags, columns and sort; read from a .blk file (XML).</summary>
	public class Template
	{
		public bool IsNew { get; set; } = true;
		public bool HideBlocksWithoutAttributes { get; set; } = true;
		public bool HideBlockProperties { get; set; }
		public ExtractSettings ExtractSettings { get; } = new ExtractSettings();
		/// <summary>The file a loaded template writes to, when it names one (Output: file, type).</summary>
		public string OutputFileName { get; set; }
		public AdoOutput.OutputType OutputType { get; set; }

		/// <summary>Reads a template: &lt;Template&gt; with Drawings (CurrentDwgOnly, Drawing items), ExtractFlags,
		/// SortExpression, Output (file, type) and Columns (Column: name, display, alias, extractor, flags, filter as values split by |).</summary>
		public static Template FromFile(string fileName) => FromXml(XDocument.Load(fileName).Root);

		/// <summary>The template as FromFile reads it, without its output; picked objects as Objects (ids), block
		/// aliases as Alias elements (block, alias) of their column.</summary>
		internal XElement ToXml()
		{
			ExtractSettings s = ExtractSettings;
			DxBlockReferenceEnumerator scelti = s.DwgObjectEnumerators.OfType<DxBlockReferenceEnumerator>().FirstOrDefault(e => e.IsSelectedObjectsMode);
			return new XElement("Template", new XAttribute("HideBlocksWithoutAttributes", HideBlocksWithoutAttributes ? "1" : "0"), new XAttribute("HideBlockProperties", HideBlockProperties ? "1" : "0"),
				new XElement("Drawings", new XAttribute("CurrentDwgOnly", s.Drawings.CurrentDwgOnly ? "1" : "0"), s.Drawings.Cast<object>().OfType<string>().Select(d => new XElement("Drawing", d))),
				scelti == null ? null : new XElement("Objects", string.Join(" ", scelti.Scelti)),
				new XElement("ExtractFlags", s.ExtractFlags), new XElement("SortExpression", s.SortExpression),
				new XElement("Columns", s.Columns.Cast<IDxColumn>().Select(c => new XElement("Column", new XAttribute("name", c.ColumnName), new XAttribute("display", c.DisplayName ?? ""),
					new XAttribute("alias", c.DisplayNameAlias ?? ""), new XAttribute("extractor", c.ExtractorName ?? ""), new XAttribute("flags", c.Flags),
					c.ValueFilter == null ? null : new XAttribute("filter", string.Join("|", c.ValueFilter.Cast<string>())),
					(c.ValueFormatter as DxAliasFormatter)?.Hashtable.Cast<DictionaryEntry>().Select(a => new XElement("Alias", new XAttribute("block", a.Key), new XAttribute("alias", a.Value)))))));
		}

		internal static Template FromXml(XElement t)
		{
			Template template = new Template { IsNew = false };
			template.HideBlocksWithoutAttributes = (string)t.Attribute("HideBlocksWithoutAttributes") != "0";
			template.HideBlockProperties = (string)t.Attribute("HideBlockProperties") == "1";
			ExtractSettings s = template.ExtractSettings;
			XElement dwg = t.Element("Drawings");
			s.Drawings.CurrentDwgOnly = dwg == null || (string)dwg.Attribute("CurrentDwgOnly") == "1";
			if (dwg != null) foreach (XElement d in dwg.Elements("Drawing")) s.Drawings.Add(d.Value);
			if (t.Element("ExtractFlags") != null) s.ExtractFlags = (ExtractFlags)Enum.Parse(typeof(ExtractFlags), t.Element("ExtractFlags").Value);
			s.SortExpression = (string)t.Element("SortExpression") ?? "";
			XElement o = t.Element("Output");
			if (o != null) { template.OutputFileName = (string)o.Attribute("file"); template.OutputType = (AdoOutput.OutputType)Enum.Parse(typeof(AdoOutput.OutputType), (string)o.Attribute("type")); }
			ObjectIdCollection scelti = new ObjectIdCollection();
			foreach (string id in ((string)t.Element("Objects") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) scelti.Add(new ObjectId(new IntPtr(long.Parse(id))));
			s.DwgObjectEnumerators.Add(t.Element("Objects") == null ? new DxBlockReferenceEnumerator() : new DxBlockReferenceEnumerator(scelti));
			foreach (XElement c in t.Element("Columns")?.Elements("Column") ?? Enumerable.Empty<XElement>())
			{
				DxColumn col = new DxColumn
				{
					ColumnName = (string)c.Attribute("name"), DisplayName = (string)c.Attribute("display"), DisplayNameAlias = (string)c.Attribute("alias"),
					ExtractorName = (string)c.Attribute("extractor"), Flags = (PropertyFlags)Enum.Parse(typeof(PropertyFlags), (string)c.Attribute("flags")),
				};
				if (c.Attribute("filter") != null)
				{
					DxValueListFilter f = new DxValueListFilter();
					foreach (string v in ((string)c.Attribute("filter")).Split('|')) f.Add(v);
					col.ValueFilter = f;
				}
				if (c.Element("Alias") != null)
				{
					DxAliasFormatter a = new DxAliasFormatter();
					foreach (XElement x in c.Elements("Alias")) a.Hashtable[(string)x.Attribute("block")] = (string)x.Attribute("alias");
					col.ValueFormatter = a;
				}
				s.Columns.Add(col);
			}
			return template;
		}
	}

	public class ExtractSettings
	{
		public IDxDrawingList Drawings { get; set; } = new DxDrawingList();
		public List<IDxDwgObjectEnumerator> DwgObjectEnumerators { get; } = new List<IDxDwgObjectEnumerator>();
		public ExtractFlags ExtractFlags { get; set; }
		public string SortExpression { get; set; } = "";
		public IDxColumns Columns { get; } = new DxColumns();
	}

	/// <summary>The extracted data: one row a block reference, columns named by IDxColumn.ColumnName.</summary>
	public class DrawingDataSet
	{
		public const string AttributesExtractor = "AcDxPropName_BlockAttributes";
		public const string GeneralExtractor = "AcDxPropName_General";

		public static class Schema
		{
			public static class ColumnNames
			{
				public const string ObjectInstanceCount = "Count";
				public const string BlockName = "Name";
				public const string BlockAlias = "BlockAlias";
			}
		}

		public Template Template { get; set; } = new Template();
		public bool Extracted { get; private set; }
		public DataTable ExtractedDataTable { get; private set; } = new DataTable("ObjectInstances");
		/// <summary>One row a block name found, with its number of references.</summary>
		public DataTable KeyTable { get; private set; } = new DataTable("ObjectCounts");
		/// <summary>Block name to preview image; the stand-in makes no previews.</summary>
		public Hashtable BlockToImageMap { get; } = new Hashtable();

		private static readonly string[] Generali = { "Layer", "Position X", "Position Y", "Rotation" };

		/// <summary>Reads the template's objects from its drawings (from drawing files, all block references when it names none). A new template starts its columns afresh;
		/// with addNewColumns, each property found that has no column gets one (checked when the template is new).</summary>
		public void Extract(bool addNewColumns)
		{
			ExtractSettings s = Template.ExtractSettings;
			bool nuovo = Template.IsNew;
			List<Database> disegni = new List<Database>();
			if (s.Drawings.CurrentDwgOnly) disegni.Add(HostApplicationServices.WorkingDatabase);
			else
				foreach (object d in s.Drawings)
				{
					Database db = d as Database ?? Util.GetOpenDrawings()[((string)d).ToLower()] as Database;
					if (db == null) { db = new Database(false, true); db.ReadDwgFile((string)d, FileShare.Read, true, ""); }
					disegni.Add(db);
				}

			DataTable dt = new DataTable("ObjectInstances");
			dt.Columns.Add(Schema.ColumnNames.BlockName);
			dt.Columns.Add(Schema.ColumnNames.BlockAlias);
			foreach (string g in Generali) dt.Columns.Add(g);
			List<string> attributi = new List<string>();
			foreach (Database db in disegni)
				foreach (IDxDwgObjectEnumerator en in s.DwgObjectEnumerators.Count > 0 || s.Drawings.CurrentDwgOnly ? s.DwgObjectEnumerators : new List<IDxDwgObjectEnumerator> { new DxBlockReferenceEnumerator() })
				{
					en.Attach(db, s.ExtractFlags);
					using (Transaction tr = db.TransactionManager.StartTransaction())
					while (en.MoveNext())
					{
						BlockReference br = (BlockReference)tr.GetObject((ObjectId)en.Current, OpenMode.ForRead);
						DataRow r = dt.NewRow();
						r[Schema.ColumnNames.BlockName] = r[Schema.ColumnNames.BlockAlias] = br.Name;
						r["Layer"] = br.Layer;
						r["Position X"] = br.Position.X.ToString(CultureInfo.InvariantCulture);
						r["Position Y"] = br.Position.Y.ToString(CultureInfo.InvariantCulture);
						r["Rotation"] = (br.Rotation * 180 / Math.PI).ToString(CultureInfo.InvariantCulture);
						foreach (ObjectId aid in br.AttributeCollection)
						{
							AttributeReference a = (AttributeReference)tr.GetObject(aid, OpenMode.ForRead);
							string nome = "ATT_" + a.Tag;
							if (!dt.Columns.Contains(nome)) { dt.Columns.Add(nome); attributi.Add(a.Tag); }
							r[nome] = a.TextString;
						}
						dt.Rows.Add(r);
					}
				}
			ExtractedDataTable = dt;

			if (nuovo) foreach (IDxColumn c in s.Columns) s.Columns.Remove(c);
			PropertyFlags scelta = nuovo ? PropertyFlags.Checked | PropertyFlags.Selected : PropertyFlags.None;
			Colonna(Schema.ColumnNames.ObjectInstanceCount, "Count", GeneralExtractor, PropertyFlags.System | PropertyFlags.Selected | PropertyFlags.ReadOnly | PropertyFlags.Show);
			Colonna(Schema.ColumnNames.BlockName, "Name", GeneralExtractor, PropertyFlags.System | PropertyFlags.Selected | PropertyFlags.ReadOnly | PropertyFlags.Show);
			Colonna(Schema.ColumnNames.BlockAlias, "Block alias", GeneralExtractor, PropertyFlags.System | PropertyFlags.ReadOnly);
			if (addNewColumns)
			{
				foreach (string a in attributi) Colonna("ATT_" + a, a, AttributesExtractor, scelta | PropertyFlags.ReadOnly | PropertyFlags.Show);
				foreach (string g in Generali) Colonna(g, g, GeneralExtractor, PropertyFlags.ReadOnly | PropertyFlags.Show);
			}

			KeyTable = new DataTable("ObjectCounts");
			KeyTable.Columns.Add(Schema.ColumnNames.BlockName);
			KeyTable.Columns.Add(Schema.ColumnNames.ObjectInstanceCount, typeof(int));
			foreach (IGrouping<string, DataRow> g in dt.Rows.Cast<DataRow>().GroupBy(r => (string)r[Schema.ColumnNames.BlockName]))
				KeyTable.Rows.Add(g.Key, g.Count());
			Template.IsNew = false;
			Extracted = true;
		}

		private void Colonna(string nome, string visto, string estrattore, PropertyFlags flags)
		{
			if (!Template.ExtractSettings.Columns.Contains(nome))
				Template.ExtractSettings.Columns.Add(new DxColumn { ColumnName = nome, DisplayName = visto, DisplayNameAlias = visto, ExtractorName = estrattore, Flags = flags });
		}
	}

	/// <summary>The extracted rows of one kind of object.</summary>
	public class DxDataReportItem
	{
		internal readonly List<DataRow> Righe = new List<DataRow>();
		public DataRow[] Rows => Righe.ToArray();
		public int RowCount => Righe.Count;
	}

	public class DxBlockDataReportItem : DxDataReportItem
	{
		private readonly DxBlockDataReport _report;
		internal DxBlockDataReportItem(DxBlockDataReport report, string name) { _report = report; Name = name; }
		internal string Name { get; }
		public bool IsSelected { get; set; } = true;

		/// <summary>Column name to value: the first value the block's rows hold, DBNull where none holds one;
		/// the alias column gives the block's alias.</summary>
		public Hashtable GetSummary()
		{
			Hashtable h = new Hashtable();
			foreach (IDxColumn c in _report.Columns)
			{
				object v = Righe.Select(r => r.Table.Columns.Contains(c.ColumnName) ? r[c.ColumnName] : DBNull.Value).FirstOrDefault(x => !(x is DBNull)) ?? DBNull.Value;
				if (c.ColumnName == DrawingDataSet.Schema.ColumnNames.ObjectInstanceCount) v = RowCount;
				if (c.ValueFormatter != null && !(v is DBNull)) v = c.ValueFormatter.Format(v);
				h[c.ColumnName] = v;
			}
			return h;
		}

		public IDxColumns FindAttributeColumns(PropertyFlags flags) => Valorizzate(_report.FindAttributeColumns(flags));
		public IDxColumns FindSmartBlockColumns(PropertyFlags flags) => Valorizzate(_report.FindSmartBlockColumns(flags));
		private IDxColumns Valorizzate(IDxColumns colonne)
		{
			DxColumns r = new DxColumns();
			Hashtable s = GetSummary();
			foreach (IDxColumn c in colonne) if (!(s[c.ColumnName] is DBNull)) r.Add(c);
			return r;
		}
	}

	public class DxDataReport
	{
		protected DxDataReportItem[] m_items = new DxDataReportItem[0];
		public DxDataReportItem[] Items => m_items;

		/// <summary>A table of the named columns holding the given rows' values.</summary>
		public static DataTable AssembleDataTable(ArrayList rows, ArrayList columnNames)
		{
			DataTable t = new DataTable("Report");
			foreach (string n in columnNames) t.Columns.Add(n);
			foreach (DataRow r in rows) t.Rows.Add(columnNames.Cast<string>().Select(n => r[n]).ToArray());
			return t;
		}
	}

	/// <summary>The extracted block references grouped by block name, over the template's columns.</summary>
	public class DxBlockDataReport : DxDataReport
	{
		public enum ReportMode { UseExtractedBlockData, Filter, InstanceCountAndAllOthers }
		private readonly DrawingDataSet _dds;
		public DxBlockDataReport(DrawingDataSet dataSet) { _dds = dataSet; }

		public ReportMode Mode { get; set; }
		public IDxColumns Columns => _dds.Template.ExtractSettings.Columns;
		public DxBlockDataReportItem[] BlockItems => m_items.Cast<DxBlockDataReportItem>().ToArray();
		public IDxColumn GetBlockNameColumn() => Columns[DrawingDataSet.Schema.ColumnNames.BlockName];
		public IDxColumn GetBlockAliasColumn() => Columns[DrawingDataSet.Schema.ColumnNames.BlockAlias];

		/// <summary>Regroups the extracted rows by block; a block keeps its choice, a new one is chosen unless
		/// the block name filter leaves it out. Out of the filter mode the filter follows the choice.</summary>
		public void Update()
		{
			IDxValueListFilter filtro = GetBlockNameColumn()?.ValueFilter;
			List<DxDataReportItem> voci = new List<DxDataReportItem>();
			foreach (IGrouping<string, DataRow> g in _dds.ExtractedDataTable.Rows.Cast<DataRow>().GroupBy(r => (string)r[DrawingDataSet.Schema.ColumnNames.BlockName]))
			{
				DxBlockDataReportItem prima = BlockItems.FirstOrDefault(i => i.Name == g.Key);
				DxBlockDataReportItem v = new DxBlockDataReportItem(this, g.Key) { IsSelected = prima?.IsSelected ?? (filtro == null || filtro.IsOk(g.Key)) };
				v.Righe.AddRange(g);
				voci.Add(v);
			}
			m_items = voci.ToArray();
			if (Mode != ReportMode.Filter) BuildBlockNameFilter();
		}

		public IDxColumns FindAttributeColumns(PropertyFlags flags)
		{
			DxColumns r = new DxColumns();
			foreach (IDxColumn c in Columns) if (c.ExtractorName == DrawingDataSet.AttributesExtractor && (c.Flags & flags) == flags) r.Add(c);
			return r;
		}

		/// <summary>Dynamic-block properties: the host stand-in's blocks have none.</summary>
		public IDxColumns FindSmartBlockColumns(PropertyFlags flags) => new DxColumns();

		/// <summary>The block name column keeps the names of the chosen blocks.</summary>
		public void BuildBlockNameFilter()
		{
			DxValueListFilter f = new DxValueListFilter();
			foreach (DxBlockDataReportItem i in BlockItems) if (i.IsSelected) f.Add(i.Name);
			GetBlockNameColumn().ValueFilter = f;
		}

		/// <summary>The rows of the chosen blocks that pass the columns' filters, over the selected columns named
		/// by their aliases (each DataColumn carries its IDxColumn as "IDxColumn"), in the template's order and
		/// sort. Block names show as their aliases. With instances, one row a block reference; otherwise equal
		/// rows are counted in the count column.</summary>
		public DataTable BuildSummaryTable(bool instances)
		{
			string conteggio = DrawingDataSet.Schema.ColumnNames.ObjectInstanceCount;
			List<IDxColumn> colonne = Columns.Cast<IDxColumn>().Where(c => (c.Flags & PropertyFlags.Selected) != 0 && !(instances && c.ColumnName == conteggio)).ToList();
			DataTable t = new DataTable(instances ? "ObjectInstances" : "ObjectCounts");
			foreach (IDxColumn c in colonne)
				t.Columns.Add(c.DisplayNameAlias, c.ColumnName == conteggio ? typeof(int) : typeof(string)).ExtendedProperties["IDxColumn"] = c;
			IDxValueFormatter alias = GetBlockAliasColumn().ValueFormatter;
			Dictionary<string, DataRow> gruppi = new Dictionary<string, DataRow>();
			foreach (DxBlockDataReportItem i in BlockItems.Where(i => i.IsSelected))
				foreach (DataRow r in i.Righe)
				{
					object[] valori = colonne.Select(c => c.ColumnName == conteggio ? (object)1 : Valore(r, c, alias)).ToArray();
					if (colonne.Any(c => c.ColumnName != conteggio && c.ValueFilter != null && !c.ValueFilter.IsOk(Valore(r, c, null)))) continue;
					string chiave = string.Join("\t", valori.Select(v => v.ToString()));
					DataRow g;
					if (!instances && gruppi.TryGetValue(chiave, out g)) { g[conteggio] = (int)g[conteggio] + 1; continue; }
					gruppi[chiave] = t.Rows.Add(valori);
				}
			string ordine = _dds.Template.ExtractSettings.SortExpression;
			if (string.IsNullOrEmpty(ordine)) return t;
			try { DataView v = new DataView(t) { Sort = ordine }; DataTable o = v.ToTable(t.TableName); Copia(t, o); return o; }
			catch (IndexOutOfRangeException) { return t; }
		}

		private static object Valore(DataRow r, IDxColumn c, IDxValueFormatter alias)
		{
			object v = r.Table.Columns.Contains(c.ColumnName) && !(r[c.ColumnName] is DBNull) ? r[c.ColumnName] : "";
			if (c.ValueFormatter != null) v = c.ValueFormatter.Format(v);
			if (alias != null && c.ColumnName == DrawingDataSet.Schema.ColumnNames.BlockName) v = alias.Format(v);
			return v;
		}

		private static void Copia(DataTable da, DataTable a)
		{
			foreach (DataColumn c in da.Columns) a.Columns[c.ColumnName].ExtendedProperties["IDxColumn"] = c.ExtendedProperties["IDxColumn"];
		}
	}

	/// <summary>Writes a table to a file: Csv (comma-separated, quoted where needed) or Txt (tab-separated),
	/// a header line of column names first.</summary>
	public static class AdoOutput
	{
		public enum OutputType { Csv, Txt, Xls, Mdb }

		public static void Write(DataTable table, string fileName, OutputType type)
		{
			if (type == OutputType.Xls || type == OutputType.Mdb)
				throw new NotSupportedException(type + " output needs a database driver (Jet/ACE OLE DB) that this machine lacks; choose Csv or Txt.");
			string sep = type == OutputType.Csv ? "," : "\t";
			Func<object, string> campo = v =>
			{
				string s = Convert.ToString(v, CultureInfo.InvariantCulture);
				return type == OutputType.Csv && s.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
			};
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(string.Join(sep, table.Columns.Cast<DataColumn>().Select(c => campo(c.ColumnName))));
			foreach (DataRow r in table.Rows) sb.AppendLine(string.Join(sep, r.ItemArray.Select(campo)));
			File.WriteAllText(fileName, sb.ToString());
		}
	}

	public static class Util
	{
		public static string GetDatabaseFilename(Database database) => database.Filename;

		/// <summary>The open drawings by their lower-case full path: the host has one.</summary>
		public static Hashtable GetOpenDrawings()
		{
			Hashtable h = new Hashtable();
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			if (db.Filename.Length > 0) h[Path.GetFullPath(db.Filename).ToLower()] = db;
			return h;
		}

		/// <summary>The text split at the separator, each token trimmed, empty ones left out.</summary>
		public static ArrayList ConvertStringToTokens(string text, string separator)
			=> new ArrayList(text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray());
	}
}
