using System;
using System.Collections;
using System.Linq;
using System.Text;
using CDEngine;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.Norma;

namespace Quatania.CDGeomMgd.Tracciato
{
	/// <summary>
	/// The engine side of the alignment: a drawing object loaded by its CAD id, holding its values
	/// (DatiTracciato codes…), its data tables (groups by type; the platforms are the table
	/// CP_PIATTAFORMA_STRADA/FERROVIA), its segments, speed diagram and chart procedures.
	/// </summary>
	internal unsafe partial class TracciatoMgd
	{
		private EngObj E { get { return Engine.Of(trac); } }
		internal EngObj Piattaforme()
		{
			return E == null ? null : E.Figli.FirstOrDefault(f => f.Tipo == Engine.OT_GROUP && (f.Istanza == (int)TIPOPUNTICONTROLLO.CP_PIATTAFORMA_STRADA || f.Istanza == (int)TIPOPUNTICONTROLLO.CP_PIATTAFORMA_FERROVIA));
		}
		/// <summary>The platform record in force at chainage prog (the last one starting at or before it).</summary>
		private EngObj PiattaformaA(double prog)
		{
			EngObj last = null;
			foreach (EngObj p in Eng.Records(Piattaforme()))
			{
				Val v = p.Get((int)PIAT_DATO.PIAT_PROG);
				if (last == null || (v != null && v.reale <= prog)) last = p;
			}
			return last;
		}

		public virtual bool isValido() { return trac != null; }
		public virtual void liberaPtr() { trac = null; }
		public virtual int getTipoTracciato() { Val v = E == null ? null : E.Get((int)DatiTracciato.DATO_TIPO_TRACCIATO); return v == null ? 0 : v.intero; }
		public virtual int hasDiagrammaVelocita() { return E != null && E.Child(Engine.OT_VELOCITA) != null ? 1 : 0; }
		public virtual INormaMgd getNormativa(double prog) { return new PiattaformaIterator((ASSE_PUNTI_CONTROLLO.ICAsseCPoint*)Engine.Ptr(PiattaformaA(prog))).getNorma(); }
		public virtual int getDato(DatoMgd datoMgd) { return Eng.Get(E, datoMgd.tipo, datoMgd, false); }
		/// <summary>Speed at prog read off the stored speed diagram (linear between its points).</summary>
		public virtual int calcolaVelDaProg(ref double vel, double prog)
		{
			EngObj d = E == null ? null : E.Child(Engine.OT_VELOCITA);
			if (d == null || d.Figli.Count == 0) return 0;
			double[][] pts = d.Figli.Select(p => new[] { p.Get((int)DIAG_VELOCITA.PROGRESSIVA).reale, p.Get((int)DIAG_VELOCITA.VELOCITA).reale }).ToArray();
			int i = 1;
			while (i < pts.Length - 1 && pts[i][0] < prog) i++;
			double[] a = pts[Math.Max(i - 1, 0)], b = pts[Math.Min(i, pts.Length - 1)];
			vel = b[0] == a[0] ? a[1] : a[1] + (b[1] - a[1]) * Math.Min(Math.Max((prog - a[0]) / (b[0] - a[0]), 0), 1);
			return 1;
		}
		public virtual IDiagVelocitaIterator_8 getDiagVelocitaIterator()
		{
			EngObj d = E == null ? null : E.Child(Engine.OT_VELOCITA);
			return new DiagVelocitaIterator((puntivelocita*)Engine.Ptr(d == null ? null : d.Figli.FirstOrDefault()));
		}
		public virtual IPiattaformaIterator_8 getPiattaformaIterator()
		{
			return new PiattaformaIterator((ASSE_PUNTI_CONTROLLO.ICAsseCPoint*)Engine.Ptr(Eng.Records(Piattaforme()).FirstOrDefault()));
		}
		public virtual ISegmentoTrIterator_8 getSegmentoTrIterator()
		{
			return new SegmentoTrIterator_8((ICSegmentoTr*)Engine.Ptr(E == null ? null : E.Child(Engine.OT_SEGMENTOTR)));
		}
		public virtual int EliminaAggiornaPiattaforma(IPiattaformaIterator_8 Piatt_da_eliminare)
		{
			EngObj g = Piattaforme();
			return g != null && g.Remove(Engine.Of(((PiattaformaIterator)Piatt_da_eliminare).getPtr())) ? 1 : 0;
		}
		/// <summary>Inserts the platform in chainage order (PIAT_PROG) among the alignment's platforms.</summary>
		public virtual int AggiungiAggiornaPiattaforma(IPiattaformaIterator_8 Piatt_da_aggiungere)
		{
			EngObj g = Piattaforme(), p = Engine.Of(((PiattaformaIterator)Piatt_da_aggiungere).getPtr());
			if (g == null || p == null) return 0;
			Val prog = p.Get((int)PIAT_DATO.PIAT_PROG);
			EngObj dopo = Eng.Records(g).FirstOrDefault(r => r.Get((int)PIAT_DATO.PIAT_PROG) != null && prog != null && r.Get((int)PIAT_DATO.PIAT_PROG).reale > prog.reale);
			g.Add(p, dopo == null ? -1 : g.Figli.IndexOf(dopo));
			return 1;
		}
		public virtual int caricaDaId(long tracIdLong)
		{
			EngObj o = Engine.Carica(tracIdLong);
			if (o == null || o.Tipo != Engine.OT_TRACCIATO) return 0;
			trac = (ICTRACCIATO*)Engine.Ptr(o);
			return 1;
		}
		/// <summary>The alignment's data table of the given type; the engine keeps one of each type, made empty when first asked for (not saved while empty).</summary>
		public virtual IDatiTable getDatiTable(int tipo)
		{
			if (E == null) return null;
			EngObj g = E.Child(Engine.OT_GROUP, tipo) ?? E.Add(new EngObj(Engine.OT_GROUP, tipo));
			return new Group((ICDObject_Group*)Engine.Ptr(g));
		}
		public virtual IGroup getGroup(int tipo) { return (IGroup)getDatiTable(tipo); }
		/// <summary>A copy keeps the drawing id of the alignment it was copied from.</summary>
		public virtual ITracciato_0810 getCopia() { EngObj c = E == null ? null : E.Copia(); if (c != null) c.Id = E.Id; return new TracciatoMgd((ICTRACCIATO*)Engine.Ptr(c)); }
		/// <summary>The alignment's entity in the drawing is redrawn (updated by the host); a copy of a drawn alignment first takes its place there.</summary>
		public virtual int aggiornaDisegno()
		{
			if (!isValido()) return 0;
			if (E.Id != 0 && Engine.Carica(E.Id) != null && !Engine.Disegnato(E)) Engine.Registra(E.Id, E);
			if (Engine.Disegnato(E) && Engine.Ridisegna != null) Engine.Ridisegna(E.Id);
			return 1;
		}
		public virtual int aggiornaDisegnoAltro(long enumCDUpdate, int enum_tipo_modifica, int enumCDCOMMAND_cmtype) { return aggiornaDisegno(); }
		/// <summary>A calculation of the real engine: the stand-in leaves the control points as they are.</summary>
		public virtual int CalcolaContainer(int enum_TIPOPUNTOCONTROLLO, IGestioneOggettoMgd ObjProfilo) { return isValido() ? 1 : 0; }
		public virtual string getDescrizioneDato(int tipo_dato) { return getDescrizioneDato(tipo_dato, 2); }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione) { return getDescrizioneDato(tipo_dato, tipo_descrizione, 999999999); }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali) { return E == null ? null : Engine.Descrivi(E, tipo_dato, tipo_descrizione, decimali); }
		public virtual int setDato(DatoMgd datoMgd, int ricalcola_tutto) { return Eng.Set(E, datoMgd.tipo, datoMgd); }
		/// <summary>Notifies the alignment of an edit made elsewhere (a NaturaEvento); the engine passes it on as a change of the alignment.</summary>
		public virtual int gestisciEvento(int enum_command, int enum_naturaevento, EventArgs evento)
		{
			if (E == null) return 0;
			E.Raise(enum_naturaevento, E, 0);
			return 1;
		}
		public virtual int getIProcedures(int GraphViewType_ProcedureCode, ArrayList procedures, int riempi_serie, StringBuilder stylepath)
		{
			return Eng.Procedure(E, GraphViewType_ProcedureCode, procedures, stylepath);
		}
		public virtual IGestioneOggettoMgd getCartiglioProfilo() { return Eng.Cartiglio(E); }
		public virtual int AssociaProfiliProgetto(IPolilinea profiloMgd, IPolilinea profiloDxMgd)
		{
			if (E == null) return 0;
			E.Rif["profilo"] = Eng.Of(profiloMgd);
			E.Rif["profiloDx"] = Eng.Of(profiloDxMgd);
			return 1;
		}
		public virtual int getCopiaProfiliProgetto(ref IPolilinea profiloMgd, ref IPolilinea profiloDxMgd, IGestioneOggettoMgd objProfMgd)
		{
			EngObj p, dx;
			if (E == null) return 0;
			E.Rif.TryGetValue("profilo", out p);
			E.Rif.TryGetValue("profiloDx", out dx);
			profiloMgd = p == null ? null : new Polilinea((ICPOLILINEA_NAMESPACE.ICPolilinea*)Engine.Ptr(p.Copia()));
			profiloDxMgd = dx == null ? null : new Polilinea((ICPOLILINEA_NAMESPACE.ICPolilinea*)Engine.Ptr(dx.Copia()));
			return p != null ? 1 : 0;
		}
		/// <summary>The value of tipo_dato in force at chainage prog: the platform's there, else the alignment's.</summary>
		public virtual DatoMgd getDato(int tipo_dato, double prog, ref int result)
		{
			DatoMgd d = new DatoMgd(tipo_dato);
			result = Eng.Get(PiattaformaA(prog), tipo_dato, d, false);
			if (result == 0) result = Eng.Get(E, tipo_dato, d, false);
			return d;
		}
		public virtual int getDatiSuPunto(IPoint3DMgd punto, ref double progressiva)
		{
			double dist = 0, az = 0, r = 0;
			return getDatiSuPunto(punto, ref progressiva, ref dist, null, ref az, null, ref r);
		}
		public virtual int getDatiSuPunto(IPoint3DMgd punto, ref double progressiva, ref double distanza, IPoint3DMgd punto_proiettato, ref double azimuth, IPoint3DMgd centro, ref double raggio)
		{
			// the nearest point on the chords of the stored segments (the stand-in does no curve geometry)
			double best = double.MaxValue;
			foreach (EngObj s in Segmenti())
			{
				double[] a = P(s, SEGMENTOTR_ENUM.SEG_PUNTO_INIZIO), b = P(s, SEGMENTOTR_ENUM.SEG_PUNTO_FINE);
				double dx = b[0] - a[0], dy = b[1] - a[1], l2 = dx * dx + dy * dy;
				double t = l2 == 0 ? 0 : Math.Min(Math.Max(((punto.x - a[0]) * dx + (punto.y - a[1]) * dy) / l2, 0), 1);
				double px = a[0] + t * dx, py = a[1] + t * dy, d = Math.Sqrt((punto.x - px) * (punto.x - px) + (punto.y - py) * (punto.y - py));
				if (d >= best) continue;
				best = d;
				double pi = R(s, SEGMENTOTR_ENUM.SEG_PROG_INIZIO);
				progressiva = pi + t * (R(s, SEGMENTOTR_ENUM.SEG_PROG_FINE) - pi);
				distanza = d;
				azimuth = Math.Atan2(dy, dx);
				raggio = R(s, SEGMENTOTR_ENUM.SEG_RAGGIO_INIZIO);
				if (punto_proiettato != null) { punto_proiettato.x = px; punto_proiettato.y = py; punto_proiettato.z = a[2] + t * (b[2] - a[2]); }
			}
			return best < double.MaxValue ? 1 : 0;
		}
		public virtual int getDatiAProg(double progressiva, IPoint3DMgd punto_su_tracciato, ref double azimuth, IPoint3DMgd centro, ref double raggio)
		{
			foreach (EngObj s in Segmenti())
			{
				double pi = R(s, SEGMENTOTR_ENUM.SEG_PROG_INIZIO), pf = R(s, SEGMENTOTR_ENUM.SEG_PROG_FINE);
				if (progressiva < pi || progressiva > pf) continue;
				double[] a = P(s, SEGMENTOTR_ENUM.SEG_PUNTO_INIZIO), b = P(s, SEGMENTOTR_ENUM.SEG_PUNTO_FINE);
				double t = pf == pi ? 0 : (progressiva - pi) / (pf - pi);
				if (punto_su_tracciato != null) { punto_su_tracciato.x = a[0] + t * (b[0] - a[0]); punto_su_tracciato.y = a[1] + t * (b[1] - a[1]); punto_su_tracciato.z = a[2] + t * (b[2] - a[2]); }
				azimuth = Math.Atan2(b[1] - a[1], b[0] - a[0]);
				raggio = R(s, SEGMENTOTR_ENUM.SEG_RAGGIO_INIZIO);
				return 1;
			}
			return 0;
		}
		private System.Collections.Generic.IEnumerable<EngObj> Segmenti() { return E == null ? Enumerable.Empty<EngObj>() : E.Children(Engine.OT_SEGMENTOTR); }
		private static double R(EngObj s, SEGMENTOTR_ENUM c) { Val v = s.Get((int)c); return v == null ? 0 : v.reale; }
		private static double[] P(EngObj s, SEGMENTOTR_ENUM c) { Val v = s.Get((int)c) ?? new Val(); return new[] { v.x, v.y, v.z }; }
	}

	internal unsafe partial class TracciatoFactoryMgd
	{
		/// <summary>Asks the user to pick an alignment in the drawing; null when the pick holds none.</summary>
		public override ITracciato_0810 selezionaTracciato(string messaggioMgd, int seldia, int acceptC3DAlign)
		{
			long id = Engine.Seleziona == null ? 0 : Engine.Seleziona(messaggioMgd);
			TracciatoMgd t = new TracciatoMgd();
			return t.caricaDaId(id) == 1 ? t : null;
		}
	}
}
