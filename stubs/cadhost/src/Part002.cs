// Stands in for the members of the CAD host's API that 002 (the data-extraction tables' tray notice,
// context menu, table building and placing) and its engine (stubs/dataextraction) call: the status bar
// with its tray items and their bubble windows, context-menu extensions registered for a class of
// objects, tables and table styles (a table keeps its cells' texts, row heights and column widths; it
// draws nothing), text styles, the entity jig, the drawing's change events and the host's internal
// utilities. The tray, the bubble and the menus are reached from typed commands, as the host reads all
// input: TRAY lists the tray items and clicks one (a right click), BUBBLE closes the open bubble by its
// link or by its close button, CONTEXTMENU lists the context menu of the pick-first selection and clicks the
// item chosen; ERASE and ATTEDIT erase objects and change an attribute's value. A jig reads its point
// as the next typed point. A text is as wide as its number of characters times its height and its
// style's width factor (the host measures no fonts). Mono's WinForms menus have no native handle and
// no command ids: TrackPopupMenu (user32 stand-in, stubs/native/user32.c) shows the menu of the tray
// item being clicked, found among the static fields of the classes handling its click, and gives its
// items their positions (from 1) as their command ids (MenuItem.MenuID).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using MenuItem = System.Windows.Forms.MenuItem;
using StatusBar = Autodesk.AutoCAD.Windows.StatusBar;

namespace Autodesk.AutoCAD.Geometry
{
	public partial struct Point3d : IEquatable<Point3d>
	{
		public bool Equals(Point3d other) => X == other.X && Y == other.Y && Z == other.Z;
		public override bool Equals(object obj) => obj is Point3d && Equals((Point3d)obj);
		public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
		public static bool operator ==(Point3d a, Point3d b) => a.Equals(b);
		public static bool operator !=(Point3d a, Point3d b) => !a.Equals(b);
	}
}

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum RowType { DataRow = 1, TitleRow = 2, HeaderRow = 4 }

	public partial struct ObjectId
	{
		public ObjectId(int id) : this(new IntPtr(id)) { }
	}

	public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
	public partial class ObjectEventArgs : EventArgs
	{
		public DBObject DBObject { get; }
		internal ObjectEventArgs(DBObject obj) { DBObject = obj; }
	}

	public partial class Database
	{
		public event ObjectEventHandler ObjectAppended;
		public event ObjectEventHandler ObjectModified;
		public event ObjectEventHandler ObjectErased;

		/// <summary>Raised for each entity printed as added, changed or erased.</summary>
		internal void Notifica(string cosa, DBObject obj)
		{
			ObjectEventHandler h = cosa == "added" ? ObjectAppended : cosa == "erased" ? ObjectErased : ObjectModified;
			h?.Invoke(this, new ObjectEventArgs(obj));
		}

		public ObjectId CurrentSpaceId => ((BlockTable)BlockTableId.Oggetto)[BlockTableRecord.ModelSpace];

		/// <summary>The current table style: the drawing's first; a drawing with none gets a "Standard" one.</summary>
		public ObjectId Tablestyle
		{
			get
			{
				TableStyle s = Oggetti.Values.OfType<TableStyle>().FirstOrDefault(t => !t.IsErased);
				return s != null ? s.ObjectId : Aggiungi(new TableStyle { Name = "Standard" }, null);
			}
		}
	}

	public partial class TransactionManager
	{
		/// <summary>Opens the object in the top transaction; there must be one.</summary>
		public DBObject GetObject(ObjectId id, OpenMode mode) => (TopTransaction ?? throw new InvalidOperationException("No transaction is active.")).GetObject(id, mode);
		public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => GetObject(id, mode);
		public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
	}

	public partial class TextStyleTable : SymbolTable { }

	/// <summary>A text style: its width factor widens its texts.</summary>
	public partial class TextStyleTableRecord : SymbolTableRecord
	{
		public double XScale { get; set; } = 1;
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Database.Numero(XScale) });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); XScale = Database.Numero(f.Dequeue()); }
	}

	/// <summary>A table style: whether title and header rows are shown, each row type's text height and
	/// style, the cells' margins.</summary>
	public partial class TableStyle : DBObject
	{
		private readonly double[] _altezze = { 0.25, 0.18, 0.18 };
		private readonly ObjectId[] _stili = new ObjectId[3];
		public string Name { get; set; } = "";
		public bool IsTitleSuppressed { get; set; }
		public bool IsHeaderSuppressed { get; set; }
		public double VerticalCellMargin { get; set; } = 0.06;
		public double HorizontalCellMargin { get; set; } = 0.06;
		private static int Indice(RowType r) => r == RowType.TitleRow ? 0 : r == RowType.HeaderRow ? 1 : 2;
		public double TextHeight(RowType rowType) => _altezze[Indice(rowType)];
		public ObjectId TextStyle(RowType rowType) => _stili[Indice(rowType)];
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Name, IsTitleSuppressed ? "1" : "0", IsHeaderSuppressed ? "1" : "0",
			Database.Numero(VerticalCellMargin), Database.Numero(HorizontalCellMargin) }).Concat(_altezze.Select(Database.Numero)).Concat(_stili.Select(s => s.ToString()));
		internal override void Leggi(Queue<string> f)
		{
			base.Leggi(f);
			Name = f.Dequeue(); IsTitleSuppressed = f.Dequeue() == "1"; IsHeaderSuppressed = f.Dequeue() == "1";
			VerticalCellMargin = Database.Numero(f.Dequeue()); HorizontalCellMargin = Database.Numero(f.Dequeue());
			for (int i = 0; i < 3; i++) _altezze[i] = Database.Numero(f.Dequeue());
			for (int i = 0; i < 3; i++) _stili[i] = new ObjectId(ObjectId.Database, long.Parse(f.Dequeue(), CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Data a library keeps with an object (its extension dictionary), saved with the drawing.</summary>
	public partial class Xrecord : DBObject
	{
		public string Data { get; set; } = "";
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Data });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Data = f.Dequeue(); }
	}

	/// <summary>A table: rows and columns of text cells, with row heights and column widths. Its line in the
	/// drawing: position, table style, extension dictionary, rows, columns, the heights, the widths, then
	/// the cells' texts row by row.</summary>
	public partial class Table : Entity
	{
		private readonly List<double> _altezze = new List<double> { 1 };
		private readonly List<double> _larghezze = new List<double> { 1 };
		private readonly List<List<string>> _celle = new List<List<string>> { new List<string> { "" } };

		public Table() { }
		public Point3d Position { get; set; }
		public ObjectId TableStyle { get; set; }
		public ObjectId ExtensionDictionary { get; private set; }

		/// <summary>Gives the table (in a database) an empty extension dictionary, unless it has one.</summary>
		public void CreateExtensionDictionary()
		{
			if (ExtensionDictionary.IsNull) ExtensionDictionary = Database.Aggiungi(new Xrecord(), this);
		}
		internal override void Possiedi(DBObject figlio) { if (figlio is Xrecord) ExtensionDictionary = figlio.ObjectId; }

		public int NumRows
		{
			get { return _altezze.Count; }
			set { if (value > NumRows) InsertRows(NumRows, _altezze.Last(), value - NumRows); else DeleteRows(value, NumRows - value); }
		}
		public int NumColumns
		{
			get { return _larghezze.Count; }
			set { if (value > NumColumns) InsertColumns(NumColumns, _larghezze.Last(), value - NumColumns); else DeleteColumns(value, NumColumns - value); }
		}

		public void InsertRows(int row, double height, int rows)
		{
			for (int i = 0; i < rows; i++) { _altezze.Insert(row, height); _celle.Insert(row, Enumerable.Repeat("", NumColumns).ToList()); }
		}
		public void InsertColumns(int col, double width, int columns)
		{
			for (int i = 0; i < columns; i++) { _larghezze.Insert(col, width); foreach (List<string> r in _celle) r.Insert(col, ""); }
		}
		public void DeleteRows(int row, int rows) { _altezze.RemoveRange(row, rows); _celle.RemoveRange(row, rows); }
		public void DeleteColumns(int col, int columns) { _larghezze.RemoveRange(col, columns); foreach (List<string> r in _celle) r.RemoveRange(col, columns); }

		public void SetRowHeight(double height) { for (int i = 0; i < NumRows; i++) _altezze[i] = height; }
		public void SetRowHeight(int row, double height) { _altezze[row] = height; }
		public void SetColumnWidth(double width) { for (int i = 0; i < NumColumns; i++) _larghezze[i] = width; }
		public void SetColumnWidth(int col, double width) { _larghezze[col] = width; }

		public string TextString(int row, int col) => _celle[row][col];
		public void SetTextString(int row, int col, string text) { _celle[row][col] = text; }
		public void DeleteCellContent(int row, int col) { _celle[row][col] = ""; }
		/// <summary>The cells keep no formats of their own over the style's: there is nothing to clear.</summary>
		public void ClearTableStyleOverrides(int options) { }
		/// <summary>The host draws nothing: the table's contents are its cells.</summary>
		public void RecomputeTableBlock(bool forceUpdate) { }

		internal override IEnumerable<string> Campi() => base.Campi()
			.Concat(new[] { Database.Punto(Position), TableStyle.ToString(), ExtensionDictionary.ToString(), NumRows.ToString(), NumColumns.ToString(),
				string.Join(";", _altezze.Select(Database.Numero)), string.Join(";", _larghezze.Select(Database.Numero)) })
			.Concat(_celle.SelectMany(r => r));
		internal override void Leggi(Queue<string> f)
		{
			base.Leggi(f);
			Position = Database.Punto(f.Dequeue());
			TableStyle = new ObjectId(ObjectId.Database, long.Parse(f.Dequeue(), CultureInfo.InvariantCulture));
			ExtensionDictionary = new ObjectId(ObjectId.Database, long.Parse(f.Dequeue(), CultureInfo.InvariantCulture));
			int righe = int.Parse(f.Dequeue()), colonne = int.Parse(f.Dequeue());
			_altezze.Clear(); _altezze.AddRange(f.Dequeue().Split(';').Select(Database.Numero));
			_larghezze.Clear(); _larghezze.AddRange(f.Dequeue().Split(';').Select(Database.Numero));
			_celle.Clear();
			for (int r = 0; r < righe; r++) _celle.Add(Enumerable.Range(0, colonne).Select(c => f.Dequeue()).ToList());
		}
	}
}

namespace Autodesk.AutoCAD.EditorInput
{
	public enum SamplerStatus { OK = 0, NoChange = 1 }

	[Flags]
	public enum UserInputControls { Accept3dCoordinates = 0x80, GovernedByOrthoMode = 0x1, NullResponseAccepted = 0x8, NoNegativeResponseAccepted = 0x4, NoZeroResponseAccepted = 0x2 }

	public partial class JigPromptPointOptions
	{
		public string Message { get; set; }
		public UserInputControls UserInputControls { get; set; }
	}

	/// <summary>The jig's input: each point is the next typed point.</summary>
	public partial class JigPrompts
	{
		private readonly Editor _ed;
		internal PromptPointResult Ultimo;
		internal JigPrompts(Editor ed) { _ed = ed; }
		public PromptPointResult AcquirePoint(JigPromptPointOptions options) => Ultimo = _ed.GetPoint(new PromptPointOptions(options.Message));
	}

	public abstract partial class Jig
	{
		protected abstract SamplerStatus Sampler(JigPrompts prompts);
		protected abstract bool Update();
		internal SamplerStatus Campiona(JigPrompts p) => Sampler(p);
		internal bool Aggiorna() => Update();
	}

	public abstract partial class EntityJig : Jig
	{
		protected EntityJig(Entity entity) { Entity = entity; }
		protected Entity Entity { get; }
	}

	public partial class Editor
	{
		/// <summary>Plug-in code runs only inside a command in this host.</summary>
		public bool IsQuiescent => false;

		/// <summary>Samples the jig once (one typed point) and updates it when the point changed; the result is
		/// the point's status (None for an empty line).</summary>
		public PromptResult Drag(Jig jig)
		{
			JigPrompts p = new JigPrompts(this);
			SamplerStatus s = jig.Campiona(p);
			PromptPointResult r = p.Ultimo;
			if (r != null && r.Status == PromptStatus.OK && s == SamplerStatus.OK) jig.Aggiorna();
			return new PromptResult { Status = r?.Status ?? PromptStatus.Cancel, StringResult = r?.StringResult ?? "" };
		}
	}
}

namespace Autodesk.AutoCAD.Windows
{
	public delegate void StatusBarMouseDownEventHandler(object sender, StatusBarMouseDownEventArgs e);
	public partial class StatusBarMouseDownEventArgs : EventArgs
	{
		public MouseButtons Button { get; }
		public int X { get; }
		public int Y { get; }
		internal StatusBarMouseDownEventArgs(MouseButtons button, int x, int y) { Button = button; X = x; Y = y; }
	}

	public enum TrayItemBubbleWindowCloseReason { ClosedByUser = 1, TimedOut = 2, HyperlinkClicked = 3 }
	public delegate void TrayItemBubbleWindowClosedEventHandler(object sender, TrayItemBubbleWindowClosedEventArgs e);
	public partial class TrayItemBubbleWindowClosedEventArgs : EventArgs
	{
		public TrayItemBubbleWindowCloseReason CloseReason { get; }
		internal TrayItemBubbleWindowClosedEventArgs(TrayItemBubbleWindowCloseReason reason) { CloseReason = reason; }
	}

	/// <summary>A notice shown over a tray item, with a link; printed when shown.</summary>
	public partial class TrayItemBubbleWindow
	{
		public string Title { get; set; }
		public string Text { get; set; }
		public string HyperText { get; set; }
		public event TrayItemBubbleWindowClosedEventHandler Closed;
		internal void Chiudi(TrayItemBubbleWindowCloseReason reason) { Closed?.Invoke(this, new TrayItemBubbleWindowClosedEventArgs(reason)); }
	}

	/// <summary>An icon of the status bar's tray; it has at most one open bubble.</summary>
	public partial class TrayItem
	{
		internal TrayItemBubbleWindow Bolla;
		public bool Visible { get; set; }
		public string ToolTipText { get; set; }
		public Icon Icon { get; set; }
		public event StatusBarMouseDownEventHandler MouseDown;
		public void ShowBubbleWindow(TrayItemBubbleWindow bubble)
		{
			Bolla = bubble;
			Console.WriteLine("Bubble: " + bubble.Title + ": " + bubble.Text + " [" + bubble.HyperText + "]");
		}
		/// <summary>Closes the open bubble, raising nothing.</summary>
		public void CloseBubbleWindows() { Bolla = null; }
		/// <summary>The status bar is no window here: points are given as they are.</summary>
		public Point PointToScreen(Point clientPoint) => clientPoint;
		internal void Clic(MouseButtons button) { MouseDown?.Invoke(this, new StatusBarMouseDownEventArgs(button, 0, 0)); }
		internal Delegate[] Gestori => MouseDown?.GetInvocationList() ?? new Delegate[0];
	}

	public partial class TrayItemCollection : IEnumerable
	{
		internal readonly List<TrayItem> Voci = new List<TrayItem>();
		public int Add(TrayItem value) { Voci.Add(value); return Voci.Count - 1; }
		public bool Contains(TrayItem value) => Voci.Contains(value);
		public void Remove(TrayItem value) { Voci.Remove(value); }
		public IEnumerator GetEnumerator() => Voci.GetEnumerator();
	}

	/// <summary>The status bar: Update prints its visible tray items by their tooltips.</summary>
	public partial class StatusBar
	{
		public TrayItemCollection TrayItems { get; } = new TrayItemCollection();
		public void Update()
		{
			Console.WriteLine("Status bar: " + string.Join(" | ", TrayItems.Voci.Where(t => t.Visible).Select(t => "[" + t.ToolTipText + "]")));
		}
	}

	/// <summary>Items a plug-in adds to the context menu of a class of objects; Popup is raised before the
	/// menu is shown, so the items can follow the selection.</summary>
	public partial class ContextMenuExtension
	{
		private readonly ContextMenu _menu = new ContextMenu();
		public string Title { get; set; }
		public Menu.MenuItemCollection MenuItems => _menu.MenuItems;
		public event EventHandler Popup;
		internal void Apri() { Popup?.Invoke(this, EventArgs.Empty); }
	}
}

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		internal static readonly List<KeyValuePair<Runtime.RXClass, ContextMenuExtension>> Estensioni = new List<KeyValuePair<Runtime.RXClass, ContextMenuExtension>>();
		public static StatusBar StatusBar { get; } = new StatusBar();
		public static void AddObjectContextMenuExtension(Runtime.RXClass runtimeClass, ContextMenuExtension extension) { Estensioni.Add(new KeyValuePair<Runtime.RXClass, ContextMenuExtension>(runtimeClass, extension)); }
		public static void RemoveObjectContextMenuExtension(Runtime.RXClass runtimeClass, ContextMenuExtension extension) { Estensioni.RemoveAll(e => e.Key == runtimeClass && e.Value == extension); }
	}

	public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);
	public partial class DocumentCollectionEventArgs : EventArgs
	{
		public Document Document { get; }
		internal DocumentCollectionEventArgs(Document doc) { Document = doc; }
	}

	public partial class DocumentCollection
	{
		/// <summary>The host keeps one drawing open.</summary>
		public int Count => 1;
		public event DocumentCollectionEventHandler DocumentToBeDestroyed;
		/// <summary>Called by the host when it ends, before the plug-ins' Terminate.</summary>
		internal void Chiudi() { DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(MdiActiveDocument)); }
	}
}

namespace Autodesk.AutoCAD.Internal
{
	public static partial class Utils
	{
		/// <summary>The host has no main window.</summary>
		public static IntPtr GetAcadFrameHandle() => IntPtr.Zero;

		/// <summary>The text's width and height: each character as wide as the height times the style's width factor.</summary>
		public static Point2d GetTextExtents(ObjectId textStyleId, string text, double height)
		{
			double fattore = (textStyleId.Oggetto as TextStyleTableRecord)?.XScale ?? 1;
			return new Point2d(text.Length * height * fattore, height);
		}

		/// <summary>Makes the objects the pick-first selection.</summary>
		public static bool SelectObjects(ObjectId[] ids)
		{
			Application.DocumentManager.MdiActiveDocument.Editor.SetImpliedSelection(ids);
			return true;
		}
	}
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
	/// <summary>The host draws nothing: its graphics interface holds no types that the plug-ins call.</summary>
	internal static class Part002Grafica { }
}

namespace CadHost
{
	/// <summary>The host's typed commands for the tray, bubbles, context menus, erasing and attribute values.</summary>
	public static class Part002
	{
		private static TrayItem _cliccato;

		private static Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

		/// <summary>Runs the command if it is one of these; false otherwise.</summary>
		internal static bool Esegui(string comando)
		{
			switch (comando.ToUpperInvariant())
			{
				case "\u0003": return true;
				case "TRAY": Tray(); return true;
				case "BUBBLE": Bubble(); return true;
				case "CONTEXTMENU": Menu(); return true;
				case "ERASE": Erase(); return true;
				case "ATTEDIT": AttEdit(); return true;
			}
			return false;
		}

		private static int Numero(string messaggio, int massimo)
		{
			PromptResult r = Ed.GetString(messaggio);
			int n;
			return r.Status == PromptStatus.OK && int.TryParse(r.StringResult, out n) && n >= 1 && n <= massimo ? n : 0;
		}

		private static void Tray()
		{
			List<TrayItem> voci = Application.StatusBar.TrayItems.Voci.Where(t => t.Visible).ToList();
			if (voci.Count == 0) { Console.WriteLine("The status bar has no tray items."); return; }
			for (int i = 0; i < voci.Count; i++) Console.WriteLine((i + 1) + " " + voci[i].ToolTipText);
			int n = Numero("Tray item to click: ", voci.Count);
			if (n == 0) return;
			_cliccato = voci[n - 1];
			try { _cliccato.Clic(MouseButtons.Right); }
			finally { _cliccato = null; }
		}

		private static void Bubble()
		{
			TrayItem t = Application.StatusBar.TrayItems.Voci.FirstOrDefault(v => v.Bolla != null);
			if (t == null) { Console.WriteLine("No bubble is open."); return; }
			PromptResult r = Ed.GetKeywords("Bubble", "Link", "Close");
			if (r.Status != PromptStatus.OK) return;
			TrayItemBubbleWindow b = t.Bolla;
			t.Bolla = null;
			b.Chiudi(r.StringResult == "Link" ? TrayItemBubbleWindowCloseReason.HyperlinkClicked : TrayItemBubbleWindowCloseReason.ClosedByUser);
		}

		/// <summary>Called by user32's TrackPopupMenu: lists the menu's visible items and returns the position
		/// (from 1) of the one chosen, 0 for none. The menu is the one with the handle among the static menus
		/// of the classes handling the clicked tray item.</summary>
		public static int TrackPopupMenu(IntPtr hmenu)
		{
			Menu menu = _cliccato?.Gestori.Select(d => d.Method.DeclaringType).Distinct()
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => typeof(Menu).IsAssignableFrom(f.FieldType)).Select(f => (Menu)f.GetValue(null))
				.FirstOrDefault(m => m != null && m.Handle == hmenu);
			if (menu == null) return 0;
			FieldInfo id = typeof(MenuItem).GetField("menuid", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (MenuItem m in menu.MenuItems) id?.SetValue(m, m.Index + 1);
			MenuItem scelto = Scegli(menu.MenuItems.Cast<MenuItem>());
			return scelto == null ? 0 : scelto.Index + 1;
		}

		/// <summary>Lists the visible items (disabled and checked ones marked) and returns the enabled one chosen.</summary>
		private static MenuItem Scegli(IEnumerable<MenuItem> voci)
		{
			List<MenuItem> visibili = voci.Where(m => m.Visible).ToList();
			if (visibili.Count == 0) { Console.WriteLine("The menu has no items."); return null; }
			for (int i = 0; i < visibili.Count; i++)
				Console.WriteLine((i + 1) + " " + visibili[i].Text + (visibili[i].Checked ? " (checked)" : "") + (visibili[i].Enabled ? "" : " (disabled)"));
			int n = Numero("Menu item: ", visibili.Count);
			return n == 0 || !visibili[n - 1].Enabled ? null : visibili[n - 1];
		}

		/// <summary>The context menu of the pick-first selection: the items of the extensions registered for a
		/// class that every selected object belongs to.</summary>
		private static void Menu()
		{
			ObjectId[] ids = Ed.SelectImplied().Value.GetObjectIds();
			if (ids.Length == 0) { Console.WriteLine("Nothing is selected."); return; }
			ContextMenuExtension[] estensioni = Application.Estensioni.Where(e => ids.All(i => e.Key.Tipo.IsInstanceOfType(i.Oggetto))).Select(e => e.Value).ToArray();
			foreach (ContextMenuExtension e in estensioni) e.Apri();
			Scegli(estensioni.SelectMany(e => e.MenuItems.Cast<MenuItem>()))?.PerformClick();
		}

		private static void Erase()
		{
			PromptSelectionResult r = Ed.GetSelection();
			if (r.Status != PromptStatus.OK) return;
			Database db = HostApplicationServices.WorkingDatabase;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				foreach (ObjectId id in r.Value.GetObjectIds()) tr.GetObject(id, OpenMode.ForWrite).Erase();
				tr.Commit();
			}
			Ed.SetImpliedSelection(new ObjectId[0]);
		}

		private static void AttEdit()
		{
			PromptEntityResult b = Ed.GetEntity("Select a block reference: ");
			if (b.Status != PromptStatus.OK) return;
			PromptResult tag = Ed.GetString("Attribute tag: ");
			if (tag.Status != PromptStatus.OK) return;
			PromptResult valore = Ed.GetString(new PromptStringOptions("New value: ") { AllowSpaces = true });
			if (valore.Status != PromptStatus.OK) return;
			Database db = HostApplicationServices.WorkingDatabase;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				BlockReference br = tr.GetObject(b.ObjectId, OpenMode.ForRead) as BlockReference;
				AttributeReference a = br == null ? null : br.AttributeCollection.Cast<ObjectId>().Select(i => (AttributeReference)tr.GetObject(i, OpenMode.ForRead))
					.FirstOrDefault(x => x.Tag.Equals(tag.StringResult, StringComparison.OrdinalIgnoreCase));
				if (a == null) { Console.WriteLine("No attribute " + tag.StringResult + "."); return; }
				((AttributeReference)tr.GetObject(a.ObjectId, OpenMode.ForWrite)).TextString = valore.StringResult;
				tr.Commit();
			}
		}
	}
}
