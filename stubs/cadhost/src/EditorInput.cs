// Stands in for the CAD host's editor (Autodesk.AutoCAD.EditorInput): messages go to standard output and
// each prompt reads the next typed line: a point "x,y[,z]", a string, a keyword, an entity by its id
// (optionally followed by the picked point), a selection as ids. An empty line answers None, end of input
// Cancel. The pick-first selection is the one the host's SELECT command sets; a selection prompt takes
// it when there is one.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
	public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

	public partial class PromptResult
	{
		public PromptStatus Status { get; internal set; }
		public string StringResult { get; internal set; }
	}

	public partial class PromptPointResult : PromptResult
	{
		public Point3d Value { get; internal set; }
	}

	public partial class PromptEntityResult : PromptResult
	{
		public ObjectId ObjectId { get; internal set; }
		public Point3d PickedPoint { get; internal set; }
	}

	public partial class SelectionSet
	{
		private readonly ObjectId[] _id;
		internal SelectionSet(ObjectId[] id) { _id = id; }
		public int Count => _id.Length;
		public ObjectId[] GetObjectIds() => (ObjectId[])_id.Clone();
	}

	public partial class PromptSelectionResult : PromptResult
	{
		public SelectionSet Value { get; internal set; }
	}

	public partial class PromptOptions
	{
		public string Message { get; set; }
		public PromptOptions(string message) { Message = message; }
	}

	public partial class PromptPointOptions : PromptOptions
	{
		public PromptPointOptions(string message) : base(message) { }
		public bool UseBasePoint { get; set; }
		public Point3d BasePoint { get; set; }
	}

	public partial class PromptStringOptions : PromptOptions
	{
		public PromptStringOptions(string message) : base(message) { }
		public bool AllowSpaces { get; set; }
	}

	public partial class Editor
	{
		private readonly Document _doc;
		internal Editor(Document doc) { _doc = doc; }

		public void WriteMessage(string message) { Console.Write(message); }
		public void WriteMessage(string message, params object[] parameter) { Console.Write(message, parameter); }

		/// <summary>Writes the prompt and reads the next line; null at the end of input.</summary>
		private static string Leggi(string messaggio)
		{
			Console.Write(messaggio);
			Console.Out.Flush();
			string riga = CadHost.Host.LeggiRiga();
			CadHost.Host.Eco(riga);
			return riga?.Trim();
		}

		private static T Risposta<T>(string riga) where T : PromptResult, new()
			=> new T { Status = riga == null ? PromptStatus.Cancel : PromptStatus.None, StringResult = "" };

		public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));
		public PromptPointResult GetPoint(PromptPointOptions options)
		{
			while (true)
			{
				string riga = Leggi(options.Message);
				if (string.IsNullOrEmpty(riga)) return Risposta<PromptPointResult>(riga);
				double[] v;
				try { v = riga.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray(); }
				catch (FormatException) { v = null; }
				if (v != null && (v.Length == 2 || v.Length == 3))
					return new PromptPointResult { Status = PromptStatus.OK, StringResult = riga, Value = new Point3d(v[0], v[1], v.Length > 2 ? v[2] : 0) };
				Console.WriteLine("Invalid point.");
			}
		}

		public PromptResult GetString(string message) => GetString(new PromptStringOptions(message));
		public PromptResult GetString(PromptStringOptions options)
		{
			string riga = Leggi(options.Message);
			if (riga == null) return Risposta<PromptResult>(riga);
			return new PromptResult { Status = PromptStatus.OK, StringResult = options.AllowSpaces ? riga : riga.Split(' ')[0] };
		}

		/// <summary>Accepts one of the keywords (or its leading letters, case ignored).</summary>
		public PromptResult GetKeywords(string message, params string[] globalKeywords)
		{
			while (true)
			{
				string riga = Leggi(message + " [" + string.Join("/", globalKeywords) + "]: ");
				if (string.IsNullOrEmpty(riga)) return Risposta<PromptResult>(riga);
				string k = globalKeywords.FirstOrDefault(g => g.StartsWith(riga, StringComparison.OrdinalIgnoreCase));
				if (k != null) return new PromptResult { Status = PromptStatus.OK, StringResult = k };
				Console.WriteLine("Invalid option keyword.");
			}
		}

		private ObjectId[] _implicita = new ObjectId[0];

		/// <summary>The pick-first selection (set by the host's SELECT command); Error when empty.</summary>
		public PromptSelectionResult SelectImplied()
			=> new PromptSelectionResult { Status = _implicita.Length > 0 ? PromptStatus.OK : PromptStatus.Error, Value = new SelectionSet(_implicita) };

		public void SetImpliedSelection(ObjectId[] selectedObjects)
		{
			_implicita = selectedObjects;
			_doc.SelezioneCambiata();
		}

		/// <summary>The pick-first selection when there is one (as a command using it gets it), else the ids read.</summary>
		public PromptSelectionResult GetSelection() => _implicita.Length > 0 ? SelectImplied() : LeggiSelezione();

		/// <summary>Reads entity ids separated by blanks or commas; ids of no entity are left out.</summary>
		internal PromptSelectionResult LeggiSelezione()
		{
			string riga = Leggi("Select objects: ");
			if (string.IsNullOrEmpty(riga)) return Risposta<PromptSelectionResult>(riga);
			long n = 0;
			ObjectId[] id = riga.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => long.TryParse(s, out n) ? new ObjectId(new IntPtr(n)) : ObjectId.Null)
				.Where(i => i.IsValid && !i.IsErased && i.Oggetto is Entity).ToArray();
			return new PromptSelectionResult { Status = id.Length > 0 ? PromptStatus.OK : PromptStatus.Error, StringResult = riga, Value = new SelectionSet(id) };
		}

		public PromptEntityResult GetEntity(string message)
		{
			while (true)
			{
				string riga = Leggi(message);
				if (string.IsNullOrEmpty(riga)) return Risposta<PromptEntityResult>(riga);
				string[] parti = riga.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				long n;
				if (long.TryParse(parti[0], out n))
				{
					ObjectId id = new ObjectId(new IntPtr(n));
					if (id.IsValid && !id.IsErased && id.Oggetto is Entity)
						return new PromptEntityResult { Status = PromptStatus.OK, StringResult = riga, ObjectId = id, PickedPoint = parti.Length > 1 ? Database.Punto(parti[1]) : Point3d.Origin };
				}
				Console.WriteLine("No entity " + riga + ".");
			}
		}
	}
}
