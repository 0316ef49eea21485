using System.Collections;
using System.Linq;
using System.Text;
using CDEngine;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Tracciato;

namespace Quatania.CDGeomMgd.Profilo
{
	/// <summary>
	/// The engine side of the vertical profile: its vertices are the engine object's children, each
	/// holding its values under the Profilo.COSTANTI codes (VERTICE the point, RAGGIO, TIPO_RACCORDO…).
	/// </summary>
	internal unsafe partial class CPROFILOMgd
	{
		public CPROFILOMgd(int type)
		{
			prof = (ICPROFILO_STRADALE_I*)Engine.Ptr(new EngObj(Engine.OT_PROFILO, type));
			E.Set((int)COSTANTI.TIPO_PROFILO, new Val { tipo = (int)DatoMgd.TIPO.INTERO, intero = type });
		}
		private EngObj E { get { return Engine.Of(prof); } }
		private EngObj V(IVerticeMgd vert) { CVerticeMgd v = vert as CVerticeMgd; return v == null ? E : Engine.Of(v.getPtr()); }
		private System.Collections.Generic.IEnumerable<EngObj> Vertici() { return E == null ? Enumerable.Empty<EngObj>() : E.Children(Engine.OT_VERTICE); }
		private string Testo(int code) { Val v = E == null ? null : E.Get(code); return v == null ? "" : v.stringa; }
		private void Testo(int code, string s) { DatoMgd d = new DatoMgd(); d.stringa = s; Eng.Set(E, code, d); }
		// codes of the profile's own values (below the COSTANTI range)
		private const int NOME_INTERNO = 1, LAYER = 2, COORDINATE_LOCALI = 3;

		public virtual IProfiloMgd getCopia() { return E == null ? new CPROFILOMgd(null) : new CPROFILOMgd((ICPROFILO_STRADALE_I*)Engine.Ptr(E.Copia())); }
		public virtual bool isValido() { return prof != null; }
		/// <summary>Asks the user to pick a profile in the drawing; profIdLong is its id, 0 when none was picked.</summary>
		public virtual bool seleziona(out long profIdLong)
		{
			profIdLong = Engine.Seleziona == null ? 0 : Engine.Seleziona("Selezionare il profilo");
			EngObj o = Engine.Carica(profIdLong);
			if (o == null || o.Tipo != Engine.OT_PROFILO) profIdLong = 0;
			return profIdLong != 0;
		}
		/// <summary>
		/// Loads a working copy of the drawing's profile (the drawing keeps it until disegna): 1, or 2
		/// when it has no norm attached; 0 when the id holds no profile.
		/// </summary>
		public virtual int caricaDaId(long profIdLong)
		{
			EngObj o = Engine.Carica(profIdLong);
			if (o == null || o.Tipo != Engine.OT_PROFILO) return 0;
			prof = (ICPROFILO_STRADALE_I*)Engine.Ptr(o.Copia());
			return o.Rif.ContainsKey("norma") ? 1 : 2;
		}
		/// <summary>Puts the profile into the drawing as a new object on the given layer; returns its id.</summary>
		public virtual long disegna(string layer)
		{
			if (E == null) return 0;
			Testo(LAYER, layer);
			return Engine.Disegna(E, layer);
		}
		public virtual int getDato(IVerticeMgd vert, DatoMgd dato) { return Eng.Get(V(vert), dato.tipo, dato, false); }
		public virtual int setDato(IVerticeMgd vert, DatoMgd dato) { return Eng.Set(V(vert), dato.tipo, dato); }
		public virtual IVerticeMgd getPrimoVertice() { return new CVerticeMgd((ICVertice*)Engine.Ptr(Vertici().FirstOrDefault())); }
		/// <summary>Checks are the real engine's calculation; the stand-in leaves the profile as it is.</summary>
		public virtual bool verifica() { return isValido(); }
		public virtual int verificaNormativa(string cdPath, ITracciatoMgd trac) { return isValido() ? 1 : 0; }
		public virtual void liberaPtr() { prof = null; }
		public virtual IGestioneOggettoMgd getCartiglio() { return Eng.Cartiglio(E); }
		public virtual void setCartiglio(IGestioneOggettoMgd cartiglio)
		{
			GestioneOggettoMgd g = cartiglio as GestioneOggettoMgd;
			if (E != null) E.Rif["cartiglio"] = g == null ? null : Engine.Of(g.getPtr());
		}
		public virtual int trasla(Punto3dMgd v)
		{
			foreach (EngObj vert in Vertici())
			{
				Val p = vert.Get((int)COSTANTI.VERTICE);
				if (p != null) { p = p.Copia(); p.x += v.X; p.y += v.Y; p.z += v.Z; vert.Set((int)COSTANTI.VERTICE, p); }
			}
			return 1;
		}
		public virtual void setNomeInterno(string nomeInterno) { Testo(NOME_INTERNO, nomeInterno); }
		public virtual string getNomeInterno() { return Testo(NOME_INTERNO); }
		public virtual string getLayer() { return Testo(LAYER); }
		public virtual INormaMgd getNorma() { return Eng.Norma(E); }
		public virtual void setNorma(INormaMgd INorma) { if (E != null) E.Rif["norma"] = Eng.Of(INorma); }
		/// <summary>Adds a vertex at punto before vert, or after the last one when vert is not valid.</summary>
		public virtual int inserisciVertice(IVerticeMgd vert, Punto3dMgd punto)
		{
			if (E == null) return 0;
			EngObj prima = vert != null && vert.IsValido() ? V(vert) : null;
			EngObj nv = new EngObj(Engine.OT_VERTICE, (int)COSTANTI.VERTICE);
			nv.Set((int)COSTANTI.VERTICE, new Val { tipo = (int)DatoMgd.TIPO.PUNTO, x = punto.X, y = punto.Y, z = punto.Z });
			E.Add(nv, prima == null ? -1 : E.Figli.IndexOf(prima));
			return 1;
		}
		public virtual int eliminaVertice(IVerticeMgd vert) { return E != null && E.Remove(V(vert)) ? 1 : 0; }
		public virtual int inserisciRaccordo(IVerticeMgd vert, int tipo, double raggio)
		{
			EngObj v = V(vert);
			if (v == null || v == E) return 0;
			v.Set((int)COSTANTI.TIPO_RACCORDO, new Val { tipo = (int)DatoMgd.TIPO.INTERO, intero = tipo });
			v.Set(CodRaggio(tipo), new Val { tipo = (int)DatoMgd.TIPO.REALE, reale = raggio });
			return 1;
		}
		public virtual int eliminaRaccordo(IVerticeMgd vert)
		{
			EngObj v = V(vert);
			if (v == null || v == E || !v.Dati.ContainsKey((int)COSTANTI.TIPO_RACCORDO)) return 0;
			v.Dati.Remove((int)COSTANTI.TIPO_RACCORDO); v.Ordine.Remove((int)COSTANTI.TIPO_RACCORDO);
			v.Raise(2, v, (int)COSTANTI.TIPO_RACCORDO);
			return 1;
		}
		/// <summary>The code a curve's radius is kept under: RAGGIO_OSCULATORE for a parabolic curve, else RAGGIO.</summary>
		private static int CodRaggio(int tipo) { return (int)(tipo == (int)COSTANTI.RACCORDO_PARABOLICO || tipo == (int)COSTANTI.RACCORDO_PARABOLICO_STRADALE ? COSTANTI.RAGGIO_OSCULATORE : COSTANTI.RAGGIO); }
		public virtual int cambiaTipoTuttiRaccordi(int nuovoTipo)
		{
			int n = 0;
			foreach (EngObj v in Vertici().Where(v => v.Get((int)COSTANTI.TIPO_RACCORDO) != null))
			{
				int da = CodRaggio(v.Get((int)COSTANTI.TIPO_RACCORDO).intero), a = CodRaggio(nuovoTipo);
				v.Set((int)COSTANTI.TIPO_RACCORDO, new Val { tipo = (int)DatoMgd.TIPO.INTERO, intero = nuovoTipo });
				if (da != a && v.Get(da) != null) { v.Set(a, v.Get(da)); v.Dati.Remove(da); v.Ordine.Remove(da); }
				n++;
			}
			return n;
		}
		public virtual void setFlagCoordinateLocali(int coordinateLocali)
		{
			if (E != null) E.Set(COORDINATE_LOCALI, new Val { tipo = (int)DatoMgd.TIPO.INTERO, intero = coordinateLocali });
		}
		public virtual int getIProcedures(int GraphViewType_ProcedureCode, ArrayList procedures, int riempi_serie, StringBuilder stylepath)
		{
			return Eng.Procedure(E, GraphViewType_ProcedureCode, procedures, stylepath);
		}
	}

	/// <summary>
	/// The engine side of the vertex cursor: it moves over the profile's vertices; the checks of a
	/// vertex are its stored VerificaMgd results (children of kind OT_ICVERIFICA, Istanza a VerificaMgd.K).
	/// </summary>
	internal unsafe partial class CVerticeMgd
	{
		private EngObj E { get { return Engine.Of(vert); } }
		public virtual void Next() { vert = (ICVertice*)Engine.Ptr(E == null ? null : E.Sibling(1)); }
		public virtual void Prec() { vert = (ICVertice*)Engine.Ptr(E == null ? null : E.Sibling(-1)); }
		public virtual bool IsValido() { return vert != null; }
		public virtual int getVerificheLivSucc(ArrayList verifiche) { return Verifiche(verifiche, VerificaMgd.K.PENDENZA_MASSIMA_ALTIMETRIA, VerificaMgd.K.SVILUPPO_MINIMO_LIVELLETTA); }
		public virtual int getVerificheRaccordo(ArrayList verifiche) { return Verifiche(verifiche, VerificaMgd.K.RAGGIO_MINIMO_ALTIMETRIA, VerificaMgd.K.SVILUPPO_MINIMO_RACCORDO_ALTIMETRIA); }
		private int Verifiche(ArrayList verifiche, params VerificaMgd.K[] k)
		{
			if (E == null) return 0;
			foreach (EngObj c in E.Children((int)ICDObjectMgd.CdInterfaceTypes.OT_ICVERIFICA).Where(c => k.Contains((VerificaMgd.K)c.Istanza)))
			{
				VerificaMgd v = new VerificaMgd();
				DatoMgd d = new DatoMgd();
				v.tipoValore = c.Istanza;
				v.descVerifica = Eng.Get(c, 1, d, true) != 0 ? d.stringa : "";
				v.valCorrente = Eng.Get(c, 2, d, true) != 0 ? d.reale : 0;
				v.valLimite = Eng.Get(c, 3, d, true) != 0 ? d.reale : 0;
				v.risVerifica = Eng.Get(c, 4, d, true) != 0 ? d.intero : (int)VerificaMgd.TIPO_RISULTATO.SCONOSCIUTO;
				v.stringaRisultato = Eng.Get(c, 5, d, true) != 0 ? d.stringa : "";
				verifiche.Add(v);
			}
			return verifiche.Count;
		}
		/// <summary>Whether the vertex has a curve of that kind: RACCORDO any, RACCORDO_CIRCOLARE/PARABOLICO also their road variants.</summary>
		public virtual bool hasRaccordo(int tipoRaccordo)
		{
			Val v = E == null ? null : E.Get((int)COSTANTI.TIPO_RACCORDO);
			if (v == null) return false;
			return v.intero == tipoRaccordo || tipoRaccordo == (int)COSTANTI.RACCORDO
				|| (tipoRaccordo == (int)COSTANTI.RACCORDO_CIRCOLARE && v.intero == (int)COSTANTI.RACCORDO_CIRCOLARE_STRADALE)
				|| (tipoRaccordo == (int)COSTANTI.RACCORDO_PARABOLICO && v.intero == (int)COSTANTI.RACCORDO_PARABOLICO_STRADALE);
		}
	}
}
