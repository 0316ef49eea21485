using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CDEngine;

namespace CADFunctions { }
namespace Quatania.CDGeomMgd.TopoDB { }

namespace Quatania.CDGeomMgd
{
	/// <summary>
	/// The engine side of CDObjectMgd: every call goes to the engine object behind _cdObj.
	/// </summary>
	internal unsafe partial class CDObjectMgd
	{
		protected EngObj E { get { return Engine.Of(_cdObj); } }

		public virtual bool isValido() { return _cdObj != null; }
		public virtual int isA(int tipo) { return Eng.IsA(E, tipo); }
		public virtual int getICDObjectType() { return E == null ? 0 : E.Tipo; }
		public virtual int getCDIstanceType() { return E == null ? 0 : E.Istanza; }
		public virtual int getDato(int tipo_dato, DatoMgd datoMgd) { return Eng.Get(E, tipo_dato, datoMgd, true); }
		/// <summary>The code is in dato.tipo; a change accepted by the engine raises DatoChanged.</summary>
		public virtual int setDato(DatoMgd dato, int ricalcola_tutto)
		{
			int res = Eng.Set(E, dato.tipo, dato);
			if (res == 1)
				OnDatoChanged(new DatoEventArgs(dato));
			return res;
		}
		public virtual int getCodici(ArrayList arrayCodici)
		{
			IParametri p = null;
			return getCodici(arrayCodici, ref p, (int)CDCommand.CM_DEFAULT);
		}
		public virtual int getCodici(ArrayList arrayCodiciMgd, ref IParametri parametriMgd, int richiedente)
		{
			return Eng.Codici(E, E, arrayCodiciMgd, ref parametriMgd, richiedente);
		}
		public virtual string getDescrizioneTipo() { return E == null ? null : E.Nome; }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali)
		{
			return E == null ? null : Engine.Descrivi(E, tipo_dato, tipo_descrizione, decimali);
		}
		public virtual ICDObjectMgd getCopia() { return Eng.Wrap(E == null ? null : E.Copia()) as ICDObjectMgd; }
		public virtual void liberaPtr() { _cdObj = null; }
	}

	/// <summary>
	/// Conversions between 028's DatoMgd and the engine's coded values, shared by the wrappers.
	/// </summary>
	internal static unsafe class Eng
	{
		public static object Wrap(EngObj o) { return o == null ? null : CDFactory.getICDObjectWrapper((ICDObject*)Engine.Ptr(o)); }
		public static EngObj Of(object wrapper) { CDObjectMgd w = wrapper as CDObjectMgd; return w == null ? null : Engine.Of(w.getPtr()); }
		/// <summary>The norm an object links to, or null.</summary>
		public static Norma.INormaMgd Norma(EngObj E)
		{
			EngObj n;
			return E != null && E.Rif.TryGetValue("norma", out n) && n != null ? new Norma.NormaMgd((NORME_NAMESPACE.CNorma*)Engine.Ptr(n)) : null;
		}
		/// <summary>The title block an object links to, loaded by its drawing id (empty when none).</summary>
		public static GestOggetto.IGestioneOggettoMgd Cartiglio(EngObj E)
		{
			EngObj c;
			GestOggetto.GestioneOggettoMgd g = new GestOggetto.GestioneOggettoMgd(null);
			if (E != null && E.Rif.TryGetValue("cartiglio", out c) && c != null) g.caricaDaId(c.Id);
			return g;
		}

		public static int IsA(EngObj o, int tipo) { return o != null && (o.Tipo == tipo || o.Istanza == tipo || o.IsA.Contains(tipo)) ? 1 : 0; }

		/// <summary>Fills d from the value under code (d.tipo gets the value's kind when kind is set); returns its RES flags, 0 when there is none.</summary>
		public static int Get(EngObj o, int code, DatoMgd d, bool kind)
		{
			Val v = o == null ? null : o.Get(code);
			if (v == null) return 0;
			Fill(d, v, kind);
			return v.res;
		}
		public static void Fill(DatoMgd d, Val v, bool kind)
		{
			if (kind) d.tipo = v.tipo;
			d.intero = v.intero; d.reale = v.reale; d.booleano = v.booleano; d.stringa = v.stringa;
			d.punto.X = v.x; d.punto.Y = v.y; d.punto.Z = v.z;
			d.cdObj = Wrap(v.obj) as ICDObjectMgd;
		}
		/// <summary>Stores d under code; a read-only value is refused (0), an accepted one gives 1.</summary>
		public static int Set(EngObj o, int code, DatoMgd d)
		{
			if (o == null) return 0;
			Val old = o.Get(code);
			if (old != null && (old.res & (int)DatoMgd.RES.READONLY) != 0) return 0;
			Val v = old == null ? new Val { tipo = d.stringa != "" ? 4 : d.reale != 0 ? 3 : d.booleano ? 1 : 2 } : (Val)old.Copia();
			v.intero = d.intero; v.reale = d.reale; v.booleano = d.booleano; v.stringa = d.stringa ?? "";
			v.x = d.punto.X; v.y = d.punto.Y; v.z = d.punto.Z;
			if (d.cdObj != null) v.obj = Of(d.cdObj);
			o.Set(code, v);
			return 1;
		}
		/// <summary>
		/// Lists the codes of cols, or those given (each as a DatoMgd: intero = code, tipo = kind, stringa = short
		/// description with unit) and hands back the parameters of par: those kept for the requester (a parameter block whose Istanza is its code,
		/// which also lists the codes it sees), else par's first one, else an all-allowed one.
		/// </summary>
		public static int Codici(EngObj cols, EngObj par, ArrayList list, ref IParametri parametri, int richiedente = (int)CDCommand.CM_DEFAULT, List<int> codici = null)
		{
			if (cols == null) return 0;
			EngObj p = par == null ? null : par.Figli.FirstOrDefault(f => f.Tipo == Engine.OT_PARAMETRI && f.Istanza == richiedente) ?? par.Child(Engine.OT_PARAMETRI);
			foreach (int c in p != null && p.Istanza == richiedente && p.Codici != null ? p.Codici : codici ?? cols.ElencoCodici())
			{
				Val v = cols.Get(c);
				DatoMgd d = new DatoMgd(v == null ? 2 : v.tipo);
				d.intero = c;
				d.stringa = Engine.Descrivi(cols, c, (int)Desc.BREVE_U_MISURA, 999999999);
				if (v != null) d.cdObj = Wrap(v.obj) as ICDObjectMgd;
				list.Add(d);
			}
			if (p == null && par != null) p = new EngObj(Engine.OT_PARAMETRI, (int)ICDObjectMgd.CdIstanceTypes.IS_CPARAMETRI_CODICIRECORD_CP_ALL_ALLOWED) { Padre = par };
			parametri = p == null ? null : new Parametri((ICParametri*)Engine.Ptr(p));
			return list.Count > 0 ? 1 : 0;
		}
		/// <summary>Each stored value as a DatoMgd (code skip left out): the entries of a combo or a bit list.</summary>
		public static int Lista(EngObj o, ArrayList list, int skip)
		{
			if (o == null) return 0;
			foreach (int c in o.Ordine.Where(c => c != skip))
			{
				DatoMgd d = new DatoMgd();
				Fill(d, o.Get(c), true);
				list.Add(d);
			}
			return list.Count;
		}
		/// <summary>The owner's chart procedures of the given ProcedureCode (all of them for a GraphViewType code), as IProcedure.</summary>
		public static int Procedure(EngObj owner, int code, ArrayList procedures, System.Text.StringBuilder stylepath)
		{
			if (owner == null) return 0;
			foreach (EngObj p in owner.Children(Engine.OT_PROCEDURE).Where(p => p.Istanza == code || code < (int)Serie.ProcedureCode.GenericProcedure))
				procedures.Add(Wrap(p));
			return procedures.Count;
		}
		public static IEnumerable<EngObj> Records(EngObj g)
		{
			return g == null ? Enumerable.Empty<EngObj>() : g.Figli.Where(f => f.Tipo != Engine.OT_PARAMETRI);
		}
	}
}
