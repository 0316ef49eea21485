// Stand-in for the native road-design engine behind 028 CDGeomMgd (plain: no road-design
// computation). It stores coded values, tables of records, alignments, platforms, norms, profiles,
// title blocks, sections and chart series as one kind of object (EngObj: coded values + ordered
// children), keeps the drawing's objects by CAD object id, and reads/writes them as XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace CDEngine
{
	/// <summary>One coded value (kind as DatoMgd.TIPO, RES flags, descriptions for getDescrizioneDato).</summary>
	public class Val
	{
		public int tipo, intero, res = 3;
		public double reale, x, y, z;
		public bool booleano;
		public string stringa = "", desc, breve, um;
		public EngObj obj;
		public Val Copia() { Val v = (Val)MemberwiseClone(); v.obj = obj == null ? null : obj.Copia(); return v; }
	}

	public delegate void EngEvent(EngObj sender, int natura, EngObj record, int code);

	public class EngObj
	{
		public int Tipo, Istanza;
		public long Id;
		public string Nome = "";
		public List<int> Codici;
		/// <summary>Further codes isA answers 1 for (besides Tipo and Istanza).</summary>
		public List<int> IsA = new List<int>();
		public readonly List<int> Ordine = new List<int>();
		public readonly Dictionary<int, Val> Dati = new Dictionary<int, Val>();
		public readonly List<EngObj> Figli = new List<EngObj>();
		/// <summary>Named links to other objects (norm, title block, alignment, profiles); drawing objects are shared, others owned.</summary>
		public readonly Dictionary<string, EngObj> Rif = new Dictionary<string, EngObj>();
		public EngObj Padre;
		internal IntPtr ptr;
		/// <summary>Raised on a value change (natura 2), a child added (1) or removed (3); bubbles to the parents.</summary>
		public event EngEvent Changed;

		public EngObj(int tipo, int istanza) { Tipo = tipo; Istanza = istanza; }

		public Val Get(int code) { Val v; return Dati.TryGetValue(code, out v) ? v : null; }
		public void Set(int code, Val v)
		{
			if (!Dati.ContainsKey(code)) Ordine.Add(code);
			Dati[code] = v;
			Raise(2, this, code);
		}
		public void Raise(int natura, EngObj rec, int code)
		{
			if (Changed != null) Changed(this, natura, rec, code);
			if (Padre != null) Padre.Raise(natura, rec, code);
		}
		public EngObj Add(EngObj c, int index = -1)
		{
			c.Padre = this;
			Figli.Insert(index < 0 ? Figli.Count : index, c);
			Raise(1, c, 0);
			return c;
		}
		public bool Remove(EngObj c)
		{
			if (!Figli.Remove(c)) return false;
			Raise(3, c, 0);
			c.Padre = null;
			return true;
		}
		public EngObj Child(int tipo, int istanza = -1) { return Figli.FirstOrDefault(f => f.Tipo == tipo && (istanza < 0 || f.Istanza == istanza)); }
		public IEnumerable<EngObj> Children(int tipo) { return Figli.Where(f => f.Tipo == tipo); }
		/// <summary>The sibling step places away among the parent's children of the same kind, or null.</summary>
		public EngObj Sibling(int step)
		{
			if (Padre == null) return null;
			List<EngObj> l = Padre.Children(Tipo).ToList();
			int i = l.IndexOf(this) + step;
			return i >= 0 && i < l.Count ? l[i] : null;
		}
		/// <summary>Codes in the order of getCodici: the declared list, else the stored values.</summary>
		public List<int> ElencoCodici() { return Codici ?? Ordine; }
		public EngObj Copia()
		{
			EngObj o = new EngObj(Tipo, Istanza) { Nome = Nome, Codici = Codici == null ? null : new List<int>(Codici), IsA = new List<int>(IsA) };
			foreach (int c in Ordine) { o.Ordine.Add(c); o.Dati[c] = Dati[c].Copia(); }
			foreach (EngObj f in Figli) { EngObj fc = f.Copia(); fc.Padre = o; o.Figli.Add(fc); }
			foreach (var r in Rif) o.Rif[r.Key] = Engine.Disegnato(r.Value) ? r.Value : r.Value.Copia();
			return o;
		}
	}

	public static unsafe class Engine
	{
		// ICDObjectMgd.CdInterfaceTypes values the stand-in creates
		public const int OT_TRACCIATO = 5001, OT_PROFILO = 5002, OT_NORMA = 5003, OT_ASSECPOINT = 5005, OT_POLILINEA = 5006,
			OT_PARAMETRI = 5009, OT_GROUP = 5010, OT_GROUPMEMBER = 5011, OT_SEGMENTOTR = 5012, OT_SERIE = 5013, OT_PROCEDURE = 5014,
			OT_BITDATO = 5016, OT_DATAPOINT = 5017, OT_VERTICE = 5018, OT_SEZIONETIPO = 5019, OT_SEZIONETIPOBLOCCO = 5020,
			OT_SEZIONETIPOAMBIENTE = 5021, OT_RANGE = 5022, OT_COMBO = 5024, OT_TEXT = 5025, OT_IMAGE = 5026,
			OT_GESTIONEOGGETTO = 5100, OT_VELOCITA = 5101;

		/// <summary>The drawing's objects by CAD object id.</summary>
		public static readonly Dictionary<long, EngObj> Oggetti = new Dictionary<long, EngObj>();
		/// <summary>Norm catalogue: one template per norm code (TIPONORMA), plus saved custom ones.</summary>
		public static readonly List<EngObj> Norme = new List<EngObj>();
		/// <summary>Templates of the objects the engine makes with default data (e.g. a section's virtual environment).</summary>
		public static readonly List<EngObj> Modelli = new List<EngObj>();
		public static EngObj Modello(int tipo) { EngObj m = Modelli.FirstOrDefault(o => o.Tipo == tipo); return m != null ? m.Copia() : new EngObj(tipo, 0); }
		/// <summary>The current norm of each kind (TIPONORMA.NORMA_STR, NORMA_FERROVIARIA), handed out by CNorma.factory of that kind.</summary>
		public static readonly Dictionary<int, EngObj> Corrente = new Dictionary<int, EngObj>();
		/// <summary>Descriptions of data codes shared by all objects (code → desc/breve/um).</summary>
		public static readonly Dictionary<int, Val> Descrizioni = new Dictionary<int, Val>();
		/// <summary>Asks the user to pick an entity in the drawing; returns its object id or 0. Set by whoever hosts the engine.</summary>
		public static Func<string, long> Seleziona;

		public static void* Ptr(EngObj o)
		{
			if (o == null) return null;
			if (o.ptr == IntPtr.Zero)
			{
				o.ptr = Marshal.AllocHGlobal(IntPtr.Size);
				*(IntPtr*)o.ptr = GCHandle.ToIntPtr(GCHandle.Alloc(o));
			}
			return (void*)o.ptr;
		}
		public static EngObj Of(void* p) { return p == null ? null : Of(*(IntPtr*)p); }
		public static EngObj Of(IntPtr h) { return h == IntPtr.Zero ? null : (EngObj)GCHandle.FromIntPtr(h).Target; }

		public static bool Disegnato(EngObj o) { return o.Id != 0 && Carica(o.Id) == o; }
		public static EngObj Carica(long id) { EngObj o; return Oggetti.TryGetValue(id, out o) ? o : null; }
		/// <summary>The block named by a picked block reference's id, with its vertices (x, y) and the section last written into it (or null); null when the id holds none. Set by whoever hosts the engine.</summary>
		public static Func<long, Tuple<string, List<double[]>, EngObj>> Blocco;
		/// <summary>Writes a section into the block of that name: its vertices (x, y), in the order Blocco reads them, and its data; false when there is no such block. Set by whoever hosts the engine.</summary>
		public static Func<string, List<double[]>, EngObj, bool> ScriviBlocco;
		/// <summary>Redraws the drawing's object of that id (the host updates its entity). Set by whoever hosts the engine.</summary>
		public static Action<long> Ridisegna;
		/// <summary>Puts the object into the drawing as a new entity on the layer, registered under the entity's id, which it returns. Set by whoever hosts the engine.</summary>
		public static Func<EngObj, string, long> Nuovo;
		/// <summary>The object as a new drawing object: the host's new entity, or the next free id without a host.</summary>
		public static long Disegna(EngObj o, string layer)
		{
			if (Nuovo != null) return Nuovo(o, layer);
			Registra(NuovoId(), o);
			return o.Id;
		}
		/// <summary>The next id free among the engine's drawing objects.</summary>
		public static long NuovoId() { return Oggetti.Count == 0 ? 1 : Oggetti.Keys.Max() + 1; }
		public static void Registra(long id, EngObj o) { o.Id = id; Oggetti[id] = o; }

		/// <summary>A new norm of the given code: a copy of its catalogue entry, or an empty one.</summary>
		public static EngObj Norma(int tipo)
		{
			EngObj t;
			if (Corrente.TryGetValue(tipo, out t)) return t.Copia();
			t = Norme.FirstOrDefault(n => n.Istanza == tipo && n.Nome == "");
			return t != null ? t.Copia() : new EngObj(OT_NORMA, tipo) { IsA = { tipo >= 999 ? 999 : -1 } };
		}

		public static string Descrivi(EngObj o, int code, int kind, int decimali)
		{
			Val v = o == null ? null : o.Get(code), d;
			Descrizioni.TryGetValue(code, out d);
			string desc = v != null && v.desc != null ? v.desc : d != null && d.desc != null ? d.desc : "";
			string breve = v != null && v.breve != null ? v.breve : d != null && d.breve != null ? d.breve : desc;
			string um = v != null && v.um != null ? v.um : d != null && d.um != null ? d.um : "";
			switch (kind)
			{
				case 0: return desc + (um == "" ? "" : " [" + um + "]");
				case 1: return desc;
				case 2: return breve;
				case 3: return breve + (um == "" ? "" : " [" + um + "]");
				case 4: return um;
				default: return v == null ? "" : Valore(v, decimali) + (kind == 7 && um != "" ? " " + um : "");
			}
		}
		public static string Valore(Val v, int decimali)
		{
			switch (v.tipo)
			{
				case 1: return v.booleano ? "1" : "0";
				case 3: case 7: return decimali >= 0 && decimali < 16 ? v.reale.ToString("F" + decimali, CultureInfo.InvariantCulture) : v.reale.ToString(CultureInfo.InvariantCulture);
				case 4: return v.stringa;
				case 5: return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z);
				default: return v.intero.ToString();
			}
		}

		// ---- persistence: the norm catalogue in a file beside the engine, the drawing's objects as XML ----
		/// <summary>The norm catalogue and code descriptions: cdengine-norme.xml beside the engine.</summary>
		public static string FileCatalogo = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Engine).Assembly.CodeBase).LocalPath), "cdengine-norme.xml");
		static Engine()
		{
			if (File.Exists(FileCatalogo)) CaricaCatalogo(XElement.Load(FileCatalogo));
		}
		public static void CaricaCatalogo(XElement root)
		{
			Norme.Clear(); Descrizioni.Clear(); Corrente.Clear();
			foreach (XElement d in root.Elements("desc"))
				Descrizioni[(int)d.Attribute("c")] = new Val { desc = (string)d.Attribute("d"), breve = (string)d.Attribute("b"), um = (string)d.Attribute("um") };
			foreach (XElement n in root.Elements("norme").Elements("o")) Norme.Add(Leggi(n));
			Modelli.Clear();
			foreach (XElement n in root.Elements("modelli").Elements("o")) Modelli.Add(Leggi(n));
		}
		public static void SalvaCatalogo()
		{
			new XElement("cdgeom",
				Descrizioni.Select(d => new XElement("desc", new XAttribute("c", d.Key), Attr("d", d.Value.desc), Attr("b", d.Value.breve), Attr("um", d.Value.um))),
				new XElement("norme", Norme.Select(Scrivi)), new XElement("modelli", Modelli.Select(Scrivi))).Save(FileCatalogo);
		}
		/// <summary>Replaces the drawing's objects with those read (each an &lt;o id=…&gt; element), links between them resolved.</summary>
		public static void CaricaDisegno(IEnumerable<XElement> oggetti)
		{
			Oggetti.Clear();
			foreach (XElement o in oggetti) { EngObj e = Leggi(o); Oggetti[e.Id] = e; }
			foreach (var l in links) l.Item1.Rif[l.Item2] = Carica(l.Item3);
			links.Clear();
		}
		static XAttribute Attr(string n, object v) { return v == null ? null : new XAttribute(n, v); }
		static string F(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
		static double D(XElement e, string n) { XAttribute a = e.Attribute(n); return a == null ? 0 : double.Parse(a.Value, CultureInfo.InvariantCulture); }

		static readonly List<Tuple<EngObj, string, long>> links = new List<Tuple<EngObj, string, long>>();
		public static EngObj Leggi(XElement e)
		{
			EngObj o = new EngObj((int)e.Attribute("t"), (int?)e.Attribute("i") ?? 0) { Id = (long?)e.Attribute("id") ?? 0, Nome = (string)e.Attribute("n") ?? "" };
			if (e.Attribute("isa") != null) o.IsA = e.Attribute("isa").Value.Split(',').Select(int.Parse).ToList();
			if (e.Attribute("codici") != null) o.Codici = e.Attribute("codici").Value.Split(',').Select(int.Parse).ToList();
			foreach (XElement x in e.Elements())
			{
				if (x.Name == "o") { EngObj f = Leggi(x); f.Padre = o; o.Figli.Add(f); continue; }
				if (x.Name == "r")
				{
					if (x.Attribute("id") != null) links.Add(Tuple.Create(o, (string)x.Attribute("n"), (long)x.Attribute("id")));
					else o.Rif[(string)x.Attribute("n")] = Leggi(x.Element("o"));
					continue;
				}
				string[] p = ((string)x.Attribute("p") ?? "0,0,0").Split(',');
				Val v = new Val
				{
					tipo = (int?)x.Attribute("k") ?? 2, intero = (int?)x.Attribute("i") ?? 0, reale = D(x, "r"), booleano = (bool?)x.Attribute("b") ?? false,
					stringa = (string)x.Attribute("s") ?? "", res = (int?)x.Attribute("res") ?? 3, desc = (string)x.Attribute("d"), breve = (string)x.Attribute("db"), um = (string)x.Attribute("um"),
					x = double.Parse(p[0], CultureInfo.InvariantCulture), y = double.Parse(p[1], CultureInfo.InvariantCulture), z = double.Parse(p[2], CultureInfo.InvariantCulture),
					obj = x.Element("o") == null ? null : Leggi(x.Element("o"))
				};
				int c = (int)x.Attribute("c");
				o.Ordine.Add(c); o.Dati[c] = v;
			}
			return o;
		}
		public static XElement Scrivi(EngObj o)
		{
			return new XElement("o", new XAttribute("t", o.Tipo), new XAttribute("i", o.Istanza), o.Id != 0 ? new XAttribute("id", o.Id) : null,
				o.Nome != "" ? new XAttribute("n", o.Nome) : null, o.Codici != null ? new XAttribute("codici", string.Join(",", o.Codici)) : null, o.IsA.Count > 0 ? new XAttribute("isa", string.Join(",", o.IsA)) : null,
				o.Ordine.Select(c => { Val v = o.Dati[c]; return new XElement("v", new XAttribute("c", c), new XAttribute("k", v.tipo),
					v.intero != 0 ? new XAttribute("i", v.intero) : null, v.reale != 0 ? new XAttribute("r", F(v.reale)) : null,
					v.booleano ? new XAttribute("b", true) : null, v.stringa != "" ? new XAttribute("s", v.stringa) : null, v.res != 3 ? new XAttribute("res", v.res) : null,
					Attr("d", v.desc), Attr("db", v.breve), Attr("um", v.um),
					v.x != 0 || v.y != 0 || v.z != 0 ? new XAttribute("p", F(v.x) + "," + F(v.y) + "," + F(v.z)) : null,
					v.obj != null ? Scrivi(v.obj) : null); }),
				o.Figli.Where(f => !(f.Tipo == OT_GROUP && f.Figli.Count == 0 && f.Ordine.Count == 0 && f.Nome == "" && f.Codici == null)).Select(Scrivi),
				o.Rif.Where(r => r.Value != null).Select(r => new XElement("r", new XAttribute("n", r.Key), Disegnato(r.Value) ? new XAttribute("id", r.Value.Id) : null, Disegnato(r.Value) ? null : Scrivi(r.Value))));
		}
	}
}
