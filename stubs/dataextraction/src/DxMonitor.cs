// Stands in for the data-extraction engine's table monitor (Autodesk.AutoCAD.DataExtraction), with the
// members that 002 (the tray notice and the tables' context menu) and 003 (EATTEXT's table, EATTEXTUPDATE)
// call. An extraction table is a host table whose extension dictionary holds its extraction: the template
// (as Template.ToXml writes it), the title and whether it updates. The open drawing's extraction tables
// are watched: whenever an entity of the drawing is added, changed or erased, each is checked against a
// new extraction of its template, and it is out of date while its cells differ from that data (title and
// header rows as its table style shows them). DocChanged is then raised; DocClosing when the host closes
// the drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DataExtraction
{
	public delegate void DxDocumentChangedEventHandler(object sender, EventArgs e);

	/// <summary>The engine's watch over the open drawings; the sender of its events is the DxDocument.</summary>
	public class DxApplication
	{
		private static DxApplication s_app;
		private readonly Dictionary<Document, DxDocument> _documenti = new Dictionary<Document, DxDocument>();

		public event DxDocumentChangedEventHandler DocChanged;
		public event DxDocumentChangedEventHandler DocClosing;

		public static DxApplication App()
		{
			if (s_app == null)
			{
				s_app = new DxApplication();
				Application.DocumentManager.DocumentToBeDestroyed += (s, e) =>
				{
					DxDocument d;
					if (s_app._documenti.TryGetValue(e.Document, out d)) s_app.DocClosing?.Invoke(d, EventArgs.Empty);
				};
			}
			return s_app;
		}

		/// <summary>The active drawing's watch, started on first use.</summary>
		public static DxDocument CurrentDocument()
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			DxDocument d;
			if (!App()._documenti.TryGetValue(doc, out d)) App()._documenti[doc] = d = new DxDocument(doc);
			return d;
		}

		internal void Cambiato(DxDocument d) { DocChanged?.Invoke(d, EventArgs.Empty); }
	}

	/// <summary>One drawing's extraction tables and their state.</summary>
	public class DxDocument
	{
		private readonly List<DxTableMonitor> _monitor = new List<DxTableMonitor>();

		internal DxDocument(Document doc)
		{
			Document = doc;
			ObjectEventHandler h = (s, e) => OnChanged();
			doc.Database.ObjectAppended += h;
			doc.Database.ObjectModified += h;
			doc.Database.ObjectErased += h;
			Controlla();
		}

		public Document Document { get; }
		public bool IsActive => Document == Application.DocumentManager.MdiActiveDocument;
		/// <summary>Whether the user wants the out-of-date notice.</summary>
		public bool ShowNotification { get; set; } = true;
		/// <summary>Whether the notice of the tables now out of date has been seen.</summary>
		public bool WasNotified { get; set; }
		public bool HasTables => _monitor.Count > 0;

		/// <summary>The drawing changed: the tables are checked again and DocChanged raised.</summary>
		public void OnChanged() { RefreshTableMonitors(); }

		public void RefreshTableMonitors()
		{
			Controlla();
			DxApplication.App().Cambiato(this);
		}

		/// <summary>Whether a table is out of date; with recheck, the tables are checked against the drawing first.</summary>
		public bool IsDirty(bool recheck) => DirtyList(recheck).Count > 0;

		/// <summary>The monitors of the tables out of date; with recheck, the tables are checked first.</summary>
		public ArrayList DirtyList(bool recheck)
		{
			if (recheck) Controlla();
			return new ArrayList(_monitor.Where(m => m.IsDirty).ToArray());
		}

		/// <summary>Finds the drawing's extraction tables (model space) and checks each.</summary>
		private void Controlla()
		{
			Database db = Document.Database;
			_monitor.Clear();
			List<ObjectId> tabelle;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				tabelle = ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Where(DxTableWrapper.IsDxTable).ToList();
				tr.Commit();
			}
			foreach (ObjectId id in tabelle)
			{
				DxTableMonitor m = new DxTableMonitor(id);
				m.IsDirty = !m.DxTable.IsUpToDate();
				_monitor.Add(m);
			}
		}
	}

	public class DxTableMonitor
	{
		internal DxTableMonitor(ObjectId table) { Table = table; DxTable = new DxTableWrapper(table); }
		public ObjectId Table { get; }
		public DxTableWrapper DxTable { get; }
		public bool IsDirty { get; internal set; }
	}

	/// <summary>A table and its extraction, kept in the table's extension dictionary as
	/// &lt;DxTable AutoUpdate Title&gt;&lt;Template/&gt;&lt;/DxTable&gt;.</summary>
	public class DxTableWrapper
	{
		public DxTableWrapper(ObjectId table)
		{
			TableId = table;
			XElement x = Dati(table);
			if (x == null) return;
			AutoUpdate = (string)x.Attribute("AutoUpdate") != "0";
			Title = (string)x.Attribute("Title") ?? "";
			Template = Template.FromXml(x.Element("Template"));
		}

		public ObjectId TableId { get; }
		/// <summary>Whether Update All refreshes the table.</summary>
		public bool AutoUpdate { get; set; } = true;
		public string Title { get; set; } = "";
		public Template Template { get; set; }

		/// <summary>Whether the object is a table holding an extraction.</summary>
		public static bool IsDxTable(ObjectId id) => Dati(id) != null;

		private static XElement Dati(ObjectId id)
		{
			if (!id.IsValid || id.IsErased) return null;
			using (Transaction tr = id.Database.TransactionManager.StartTransaction())
			{
				Table t = tr.GetObject(id, OpenMode.ForRead) as Table;
				Xrecord x = t == null || t.ExtensionDictionary.IsNull ? null : tr.GetObject(t.ExtensionDictionary, OpenMode.ForRead) as Xrecord;
				tr.Commit();
				if (x == null || !x.Data.StartsWith("<DxTable")) return null;
				return XElement.Parse(x.Data);
			}
		}

		/// <summary>Makes the table an extraction table of the template (its settings as they are now); the
		/// drawing's tables are then checked again.</summary>
		public static DxTableWrapper Attach(ObjectId table, Template template, string title)
		{
			DxTableWrapper w = new DxTableWrapper(table) { Template = template, Title = title ?? "" };
			w.Save();
			DxApplication.CurrentDocument().OnChanged();
			return w;
		}

		/// <summary>Writes the extraction into the table's extension dictionary.</summary>
		public void Save()
		{
			using (Transaction tr = TableId.Database.TransactionManager.StartTransaction())
			{
				Table t = (Table)tr.GetObject(TableId, OpenMode.ForRead);
				t.CreateExtensionDictionary();
				((Xrecord)tr.GetObject(t.ExtensionDictionary, OpenMode.ForWrite)).Data = new XElement("DxTable", new XAttribute("AutoUpdate", AutoUpdate ? "1" : "0"),
					new XAttribute("Title", Title), Template.ToXml()).ToString(SaveOptions.DisableFormatting);
				tr.Commit();
			}
		}

		/// <summary>The table's data as the drawing holds it now: the template's extraction summed up by block
		/// (equal rows counted), over the columns shown, named by their aliases.</summary>
		public DataTable BuildDataTable()
		{
			DrawingDataSet dds = new DrawingDataSet { Template = Template };
			dds.Extract(false);
			DxBlockDataReport report = new DxBlockDataReport(dds) { Mode = DxBlockDataReport.ReportMode.InstanceCountAndAllOthers };
			report.Update();
			DataTable dt = report.BuildSummaryTable(false);
			const PropertyFlags mostrata = PropertyFlags.Show | PropertyFlags.Selected | PropertyFlags.ReadOnly;
			foreach (DataColumn c in dt.Columns.Cast<DataColumn>().ToList())
				if ((((IDxColumn)c.ExtendedProperties["IDxColumn"]).Flags & mostrata) != mostrata) dt.Columns.Remove(c);
			return dt;
		}

		/// <summary>Whether the table's cells hold the data BuildDataTable gives now.</summary>
		public bool IsUpToDate()
		{
			DataTable dt = BuildDataTable();
			using (Transaction tr = TableId.Database.TransactionManager.StartTransaction())
			{
				Table t = (Table)tr.GetObject(TableId, OpenMode.ForRead);
				TableStyle stile = t.TableStyle.IsValid ? tr.GetObject(t.TableStyle, OpenMode.ForRead) as TableStyle : null;
				tr.Commit();
				int riga = stile != null && !stile.IsTitleSuppressed ? 1 : 0;
				bool intestazione = stile != null && !stile.IsHeaderSuppressed;
				if (t.NumColumns != dt.Columns.Count || t.NumRows != riga + (intestazione ? 1 : 0) + dt.Rows.Count) return false;
				if (intestazione && dt.Columns.Cast<DataColumn>().Any(c => t.TextString(riga, c.Ordinal) != c.ColumnName)) return false;
				if (intestazione) riga++;
				for (int r = 0; r < dt.Rows.Count; r++)
					for (int c = 0; c < dt.Columns.Count; c++)
						if (t.TextString(riga + r, c) != dt.Rows[r][c].ToString()) return false;
				return true;
			}
		}
	}
}
