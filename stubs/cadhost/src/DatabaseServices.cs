// Stands in for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices): an in-memory set of
// objects with ids (symbol tables, block records, entities), read from and saved to a plain text file of
// this stand-in's own, one object a line: id, kind, owner id, then the kind's fields, tab-separated.
// Each entity a transaction adds, changes or erases is printed as one such line after "added",
// "changed" or "erased".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using RtException = Autodesk.AutoCAD.Runtime.Exception;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }
	public enum DwgVersion { Current }
	public enum Poly3dType { SimplePoly }

	/// <summary>The id of an object in a database; its number is the object's handle, kept in the file.</summary>
	public partial struct ObjectId : IEquatable<ObjectId>
	{
		private readonly long _id;
		private readonly Database _db;

		internal ObjectId(Database db, long id) { _db = db; _id = id; }
		/// <summary>An id from its number resolves in the working database.</summary>
		public ObjectId(IntPtr id) : this(HostApplicationServices.WorkingDatabase, id.ToInt64()) { }

		public static ObjectId Null => default(ObjectId);
		/// <summary>
		/// OldIdPtr here holds the object's handle number, not a pointer. In AutoCAD it is the
		/// native id's address, so the IntPtr constructor above reads a number back as a handle in
		/// the working database.
		/// </summary>
		public IntPtr OldIdPtr => new IntPtr(_id);
		public bool IsNull => _id == 0;
		public bool IsValid => Oggetto != null;
		public bool IsErased => Oggetto != null && Oggetto.IsErased;
		public Database Database => _db;
		internal DBObject Oggetto
		{
			get { DBObject o = null; if (_db != null) _db.Oggetti.TryGetValue(_id, out o); return o; }
		}
		public bool Equals(ObjectId other) => _id == other._id && (_id == 0 || _db == other._db);
		public override bool Equals(object obj) => obj is ObjectId && Equals((ObjectId)obj);
		public override int GetHashCode() => _id.GetHashCode();
		public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
		public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
		public override string ToString() => _id.ToString(CultureInfo.InvariantCulture);
	}

	public partial class HostApplicationServices
	{
		public static Database WorkingDatabase { get; set; }
	}

	public partial class Database : IDisposable
	{
		internal readonly SortedDictionary<long, DBObject> Oggetti = new SortedDictionary<long, DBObject>();
		private long _prossimo = 1;

		public TransactionManager TransactionManager { get; }
		public ObjectId BlockTableId { get; private set; }
		public ObjectId LayerTableId { get; private set; }
		public ObjectId LinetypeTableId { get; private set; }
		public ObjectId Clayer { get; set; }
		public string Filename { get; private set; } = "";

		public Database(bool buildDefaultDrawing, bool noDocument)
		{
			TransactionManager = new TransactionManager(this);
			// The default drawing here has only block, layer and line type tables and their basic
			// records. AutoCAD's default drawing also has text style, dimension style and other
			// tables.
			if (!buildDefaultDrawing) return;
			BlockTableId = Aggiungi(new BlockTable(), null);
			LayerTableId = Aggiungi(new LayerTable(), null);
			LinetypeTableId = Aggiungi(new LinetypeTable(), null);
			Aggiungi(new BlockTableRecord { Name = BlockTableRecord.ModelSpace }, BlockTableId.Oggetto);
			Aggiungi(new BlockTableRecord { Name = BlockTableRecord.PaperSpace }, BlockTableId.Oggetto);
			Aggiungi(new LinetypeTableRecord { Name = "Continuous" }, LinetypeTableId.Oggetto);
			Clayer = Aggiungi(new LayerTableRecord { Name = "0" }, LayerTableId.Oggetto);
		}

		/// <summary>Gives the object an id, hangs it under its owner and reports it to the open transaction.</summary>
		internal ObjectId Aggiungi(DBObject obj, DBObject owner)
		{
			if (obj.ObjectId.IsNull) obj.ObjectId = new ObjectId(this, _prossimo++);
			Oggetti[obj.ObjectId.OldIdPtr.ToInt64()] = obj;
			if (owner != null) { obj.OwnerId = owner.ObjectId; owner.Possiedi(obj); }
			Transaction tr = TransactionManager.TopTransaction;
			if (tr != null) tr.Aggiunti.Add(obj);
			else Stampa("added", obj);
			return obj.ObjectId;
		}

		internal static void Stampa(string cosa, DBObject obj)
		{
			if (obj is Entity && obj.Database == HostApplicationServices.WorkingDatabase)
			{
				Console.WriteLine(cosa + "\t" + obj.Riga());
				obj.Database.Notifica(cosa, obj);
			}
		}

		/// <summary>Reads a drawing file of this stand-in (see the top of this file).</summary>
		public void ReadDwgFile(string fileName, FileShare mode, bool allowCPConversion, string password)
		{
			Oggetti.Clear();
			foreach (string riga in File.ReadAllLines(fileName))
			{
				if (riga.Length == 0 || riga[0] == '#') continue;
				string[] f = riga.Split('\t').Select(Testo).ToArray();
				DBObject obj = (DBObject)Activator.CreateInstance(typeof(Database).Assembly.GetType("Autodesk.AutoCAD.DatabaseServices." + f[1]), true);
				long id = long.Parse(f[0], CultureInfo.InvariantCulture);
				obj.ObjectId = new ObjectId(this, id);
				obj.OwnerId = new ObjectId(this, long.Parse(f[2], CultureInfo.InvariantCulture));
				obj.Leggi(new Queue<string>(f.Skip(3)));
				Oggetti[id] = obj;
				_prossimo = Math.Max(_prossimo, id + 1);
				if (obj is BlockTable) BlockTableId = obj.ObjectId;
				if (obj is LayerTable) LayerTableId = obj.ObjectId;
				if (obj is LinetypeTable) LinetypeTableId = obj.ObjectId;
			}
			foreach (DBObject obj in Oggetti.Values.ToList())
				if (!obj.OwnerId.IsNull) obj.OwnerId.Oggetto.Possiedi(obj);
			Clayer = ((LayerTable)LayerTableId.Oggetto)["0"];
			Filename = fileName;
		}

		public void SaveAs(string fileName, DwgVersion version)
		{
			// The file is written in the same text format as ReadDwgFile reads. The version
			// argument is ignored.
			File.WriteAllLines(fileName, new[] { "# cadhost drawing: id, kind, owner, fields" }.Concat(Oggetti.Values.Select(o => o.Riga())));
			Filename = fileName;
		}

		/// <summary>Copies the source drawing's model space into a new block definition named blockName.</summary>
		public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
		{
			// Only the source's model-space entities are copied, as new objects with new ids. The
			// source's layers and line types are not merged in as AutoCAD's Insert does, and
			// preserveSourceDatabase is ignored.
			BlockTable bt = (BlockTable)BlockTableId.Oggetto;
			BlockTableRecord btr = new BlockTableRecord { Name = blockName };
			ObjectId id = bt.Add(btr);
			BlockTableRecord origine = (BlockTableRecord)((BlockTable)dataBase.BlockTableId.Oggetto)[BlockTableRecord.ModelSpace].Oggetto;
			foreach (ObjectId entId in origine)
			{
				DBObject copia = (DBObject)Activator.CreateInstance(entId.Oggetto.GetType(), true);
				copia.Leggi(new Queue<string>(entId.Oggetto.Campi()));
				btr.AppendEntity((Entity)copia);
			}
			return id;
		}

		/// <summary>
		/// This does nothing here, unlike AutoCAD, where disposing a database frees its native
		/// drawing.
		/// </summary>
		public void Dispose() { }

		internal static string Punto(Point3d p) => string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", p.X, p.Y, p.Z);
		internal static Point3d Punto(string s)
		{
			double[] v = s.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			return new Point3d(v[0], v[1], v.Length > 2 ? v[2] : 0);
		}
		internal static string Numero(double d) => d.ToString("R", CultureInfo.InvariantCulture);
		internal static double Numero(string s) => double.Parse(s, CultureInfo.InvariantCulture);
		private static string Testo(string s) => s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");
		internal static string Campo(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
	}

	public partial class TransactionManager
	{
		private readonly Database _db;
		private readonly Stack<Transaction> _aperte = new Stack<Transaction>();
		internal TransactionManager(Database db) { _db = db; }
		public Transaction TopTransaction => _aperte.Count > 0 ? _aperte.Peek() : null;
		public Transaction StartTransaction() { Transaction t = new Transaction(_db, this); _aperte.Push(t); return t; }
		internal void Chiudi(Transaction t) { if (_aperte.Count > 0 && _aperte.Peek() == t) _aperte.Pop(); }
	}

	/// <summary>Objects opened for write, added or erased in the transaction are printed when it commits;
	/// aborting it takes back the objects it added.</summary>
	public partial class Transaction : IDisposable
	{
		private readonly Database _db;
		private readonly TransactionManager _tm;
		private bool _chiusa;
		internal readonly List<DBObject> Aggiunti = new List<DBObject>();
		private readonly List<DBObject> _aperti = new List<DBObject>();

		internal Transaction(Database db, TransactionManager tm) { _db = db; _tm = tm; }

		public DBObject GetObject(ObjectId id, OpenMode mode)
		{
			DBObject obj = id.Oggetto;
			if (obj == null) throw new RtException(ErrorStatus.NullObjectId);
			if (obj.IsErased) throw new RtException(ErrorStatus.WasErased);
			if (mode == OpenMode.ForWrite && !_aperti.Contains(obj)) _aperti.Add(obj);
			return obj;
		}

		/// <summary>
		/// This does nothing in this stub: Aggiungi has already listed the object with the top
		/// transaction. In AutoCAD this call is what ties a new object to the transaction.
		/// </summary>
		public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

		public void Commit()
		{
			_tm.Chiudi(this);
			_chiusa = true;
			Transaction esterna = _tm.TopTransaction;
			if (esterna != null) { esterna.Aggiunti.AddRange(Aggiunti); esterna._aperti.AddRange(_aperti.Except(esterna._aperti)); return; }
			foreach (DBObject o in Aggiunti) Database.Stampa(o.IsErased ? "erased" : "added", o);
			foreach (DBObject o in _aperti.Except(Aggiunti)) Database.Stampa(o.IsErased ? "erased" : "changed", o);
		}

		public void Abort()
		{
			_tm.Chiudi(this);
			_chiusa = true;
			// Only objects added in this transaction are taken back. Objects opened for write keep
			// their changes, whereas AutoCAD's Abort undoes those too.
			foreach (DBObject o in Aggiunti) _db.Oggetti.Remove(o.ObjectId.OldIdPtr.ToInt64());
		}

		public void Dispose() { if (!_chiusa) Abort(); }
	}

	public abstract partial class DBObject : IDisposable
	{
		public ObjectId ObjectId { get; internal set; }
		public ObjectId OwnerId { get; internal set; }
		public Database Database => ObjectId.Database;
		public bool IsErased { get; private set; }
		public void Erase() { Erase(true); }
		public void Erase(bool erasing)
		{
			// Unlike AutoCAD, which throws when the object is not open for write, any object can
			// be erased or unerased here.
			IsErased = erasing;
			if (Database != null && Database.TransactionManager.TopTransaction == null) Database.Stampa("erased", this);
		}
		public void Dispose() { }

		/// <summary>Hangs a child object (a table's record, a block's entity) under this one.</summary>
		internal virtual void Possiedi(DBObject figlio) { }
		internal virtual IEnumerable<string> Campi() { return new[] { IsErased ? "1" : "0" }; }
		internal virtual void Leggi(Queue<string> f) { IsErased = f.Dequeue() == "1"; }
		internal string Riga() => string.Join("\t", new[] { ObjectId.ToString(), GetType().Name, OwnerId.ToString() }.Concat(Campi().Select(Database.Campo)));
	}

	/// <summary>A table of named records (blocks, layers, line types).</summary>
	public abstract partial class SymbolTable : DBObject, IEnumerable
	{
		internal readonly List<ObjectId> Record = new List<ObjectId>();
		public bool Has(string key) => Trova(key) != null;
		public ObjectId this[string key] => (Trova(key) ?? throw new RtException(ErrorStatus.KeyNotFound)).ObjectId;
		public ObjectId Add(SymbolTableRecord value)
		{
			// The table need not be open for write here, unlike AutoCAD, which throws otherwise.
			if (Has(value.Name)) throw new RtException(ErrorStatus.DuplicateKey);
			return Database.Aggiungi(value, this);
		}
		private SymbolTableRecord Trova(string key) => Record.Select(r => r.Oggetto as SymbolTableRecord).FirstOrDefault(r => r != null && !r.IsErased && string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));
		internal override void Possiedi(DBObject figlio) { if (!Record.Contains(figlio.ObjectId)) Record.Add(figlio.ObjectId); }
		public IEnumerator GetEnumerator() => Record.GetEnumerator();
	}

	public partial class BlockTable : SymbolTable { }
	public partial class LayerTable : SymbolTable { }
	public partial class LinetypeTable : SymbolTable { }

	public abstract partial class SymbolTableRecord : DBObject
	{
		public string Name { get; set; } = "";
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Name });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Name = f.Dequeue(); }
	}

	public partial class LinetypeTableRecord : SymbolTableRecord { }

	public partial class LayerTableRecord : SymbolTableRecord
	{
		public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
		public bool IsFrozen { get; set; }
		public bool IsOff { get; set; }
		public bool IsLocked { get; set; }
		public ObjectId LinetypeObjectId { get; set; }
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Color.ColorIndex.ToString(), IsFrozen ? "1" : "0", IsOff ? "1" : "0", IsLocked ? "1" : "0", LinetypeObjectId.ToString() });
		internal override void Leggi(Queue<string> f)
		{
			base.Leggi(f);
			Color = Color.FromColorIndex(ColorMethod.ByAci, short.Parse(f.Dequeue()));
			IsFrozen = f.Dequeue() == "1"; IsOff = f.Dequeue() == "1"; IsLocked = f.Dequeue() == "1";
			LinetypeObjectId = new ObjectId(ObjectId.Database, long.Parse(f.Dequeue()));
		}
	}

	/// <summary>A block definition: model space, paper space or a named block; enumerates its entities' ids.</summary>
	public partial class BlockTableRecord : SymbolTableRecord, IEnumerable
	{
		public const string ModelSpace = "*Model_Space";
		public const string PaperSpace = "*Paper_Space";
		private readonly List<ObjectId> _entita = new List<ObjectId>();
		public ObjectId AppendEntity(Entity entity) => Database.Aggiungi(entity, this);
		internal override void Possiedi(DBObject figlio) { if (!_entita.Contains(figlio.ObjectId)) _entita.Add(figlio.ObjectId); }
		public IEnumerator GetEnumerator() => _entita.Where(i => !i.IsErased).GetEnumerator();
	}

	public abstract partial class Entity : DBObject
	{
		public string Layer { get; set; } = "0";
		public int ColorIndex { get; set; } = 256;
		public string Linetype { get; set; } = "ByLayer";
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Layer, ColorIndex.ToString(), Linetype });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Layer = f.Dequeue(); ColorIndex = int.Parse(f.Dequeue()); Linetype = f.Dequeue(); }
	}

	public partial class Line : Entity
	{
		public Point3d StartPoint { get; set; }
		public Point3d EndPoint { get; set; }
		public Line() { }
		public Line(Point3d pointer1, Point3d pointer2) { StartPoint = pointer1; EndPoint = pointer2; }
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Database.Punto(StartPoint), Database.Punto(EndPoint) });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); StartPoint = Database.Punto(f.Dequeue()); EndPoint = Database.Punto(f.Dequeue()); }
	}

	public partial class DBPoint : Entity
	{
		public Point3d Position { get; set; }
		public DBPoint() { }
		public DBPoint(Point3d position) { Position = position; }
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Database.Punto(Position) });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Position = Database.Punto(f.Dequeue()); }
	}

	/// <summary>Base of the polylines: the vertices are kept as points, followed by the closed flag.</summary>
	public abstract partial class PolylineBase : Entity
	{
		internal readonly List<Point3d> Vertici = new List<Point3d>();
		public bool Closed { get; set; }
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Closed ? "1" : "0" }).Concat(Vertici.Select(Database.Punto));
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Closed = f.Dequeue() == "1"; while (f.Count > 0) Vertici.Add(Database.Punto(f.Dequeue())); }
	}

	/// <summary>The light-weight polyline: 2D vertices at the elevation.</summary>
	public partial class Polyline : PolylineBase
	{
		public int NumberOfVertices => Vertici.Count;
		public double Elevation { get; set; }
		/// <summary>
		/// The bulge and the widths are ignored; only the point, at the current elevation, is kept.
		/// AutoCAD's polyline stores all three per vertex.
		/// </summary>
		public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) { Vertici.Insert(index, new Point3d(pt.X, pt.Y, Elevation)); }
		public Point3d GetPoint3dAt(int value) => Vertici[value];
		public void SetPointAt(int index, Point2d point) { Vertici[index] = new Point3d(point.X, point.Y, Elevation); }
	}

	public partial class Polyline2d : PolylineBase
	{
		internal Polyline2d() { }
	}

	public partial class Polyline3d : PolylineBase
	{
		public Polyline3d() { }
		public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed) { Vertici.AddRange(vertices); Closed = closed; }
	}

	public partial class Face : Entity
	{
		private readonly Point3d[] _vertici = new Point3d[4];
		internal Face() { }
		public Face(Point3d pointer1, Point3d pointer2, Point3d pointer3, Point3d pointer4, bool edge1visibility, bool edge2visibility, bool edge3visibility, bool edge4visibility)
		{
			// The four edge visibility flags are ignored and not saved, unlike AutoCAD's Face,
			// which keeps them.
			_vertici[0] = pointer1; _vertici[1] = pointer2; _vertici[2] = pointer3; _vertici[3] = pointer4;
		}
		public Point3d GetVertexAt(short index) => _vertici[index];
		internal override IEnumerable<string> Campi() => base.Campi().Concat(_vertici.Select(Database.Punto));
		internal override void Leggi(Queue<string> f) { base.Leggi(f); for (int i = 0; i < 4; i++) _vertici[i] = Database.Punto(f.Dequeue()); }
	}

	public partial class DBText : Entity
	{
		public Point3d Position { get; set; }
		public double Height { get; set; } = 2.5;
		public double Rotation { get; set; }
		public string TextString { get; set; } = "";
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Database.Punto(Position), Database.Numero(Height), Database.Numero(Rotation), TextString });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Position = Database.Punto(f.Dequeue()); Height = Database.Numero(f.Dequeue()); Rotation = Database.Numero(f.Dequeue()); TextString = f.Dequeue(); }
	}

	/// <summary>An attribute value of a block reference (its owner).</summary>
	public partial class AttributeReference : DBText
	{
		public string Tag { get; set; } = "";
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Tag });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Tag = f.Dequeue(); }
	}

	public partial class MText : Entity
	{
		public Point3d Location { get; set; }
		public double TextHeight { get; set; } = 2.5;
		public string Contents { get; set; } = "";
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { Database.Punto(Location), Database.Numero(TextHeight), Contents });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Location = Database.Punto(f.Dequeue()); TextHeight = Database.Numero(f.Dequeue()); Contents = f.Dequeue(); }
	}

	public partial class AttributeCollection : IEnumerable
	{
		private readonly BlockReference _blocco;
		internal readonly List<ObjectId> Id = new List<ObjectId>();
		internal AttributeCollection(BlockReference blocco) { _blocco = blocco; }
		public int Count => Id.Count;
		public ObjectId AppendAttribute(AttributeReference attributeToAdd) => _blocco.Database.Aggiungi(attributeToAdd, _blocco);
		public IEnumerator GetEnumerator() => Id.GetEnumerator();
	}

	public partial class BlockReference : Entity
	{
		public Point3d Position { get; set; }
		public ObjectId BlockTableRecord { get; set; }
		public double Rotation { get; set; }
		public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
		public AttributeCollection AttributeCollection { get; }
		internal BlockReference() { AttributeCollection = new AttributeCollection(this); }
		public BlockReference(Point3d position, ObjectId blockTableRecord) : this() { Position = position; BlockTableRecord = blockTableRecord; }
		public string Name => (BlockTableRecord.Oggetto as BlockTableRecord)?.Name ?? "";
		internal override void Possiedi(DBObject figlio) { if (!AttributeCollection.Id.Contains(figlio.ObjectId)) AttributeCollection.Id.Add(figlio.ObjectId); }
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { BlockTableRecord.ToString(), Name, Database.Punto(Position), Database.Numero(Rotation), Database.Numero(ScaleFactors.X) });
		internal override void Leggi(Queue<string> f)
		{
			base.Leggi(f);
			BlockTableRecord = new ObjectId(ObjectId.Database, long.Parse(f.Dequeue())); f.Dequeue();
			Position = Database.Punto(f.Dequeue()); Rotation = Database.Numero(f.Dequeue()); ScaleFactors = new Scale3d(Database.Numero(f.Dequeue()));
		}
	}
}
