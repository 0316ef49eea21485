using System.Collections;
using CDEngine;
using ASSE_PUNTI_CONTROLLO;
using Quatania.CDGeomMgd.Norma;

namespace Quatania.CDGeomMgd.Tracciato
{
	/// <summary>
	/// The engine side of the platform cursor: it moves over the platform records of an alignment;
	/// each record holds its values (PIAT_DATO, Piattaforma codes) and its norm.
	/// </summary>
	internal unsafe partial class PiattaformaIterator
	{
		private EngObj E { get { return Engine.Of(Piattaforma); } }

		public virtual INormaMgd getNorma() { return Eng.Norma(E); }
		public virtual INormaMgd getCopiaNorma() { INormaMgd n = getNorma(); return n == null ? null : (INormaMgd)n.getCopia(); }
		public virtual int setNorma(INormaMgd norma)
		{
			if (E == null) return 0;
			E.Rif["norma"] = Eng.Of(norma);
			E.Raise(2, E, (int)NaturaEvento.EV_NORMA_CHANGED);
			return 1;
		}
		public virtual int setDato(DatoMgd datoMgd, int ricalcolaTutto) { return Eng.Set(E, datoMgd.tipo, datoMgd); }
		public virtual int setDato(DatoMgd datoMgd) { return setDato(datoMgd, 1); }
		public virtual string getDescrizioneDato(int tipo_dato) { return getDescrizioneDato(tipo_dato, 2); }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione) { return getDescrizioneDato(tipo_dato, tipo_descrizione, 999999999); }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali) { return E == null ? null : Engine.Descrivi(E, tipo_dato, tipo_descrizione, decimali); }
		public virtual int getCodici(ArrayList arrayCodiciMgd, ref IParametri parametriMgd) { return Eng.Codici(E, E == null ? null : E.Padre, arrayCodiciMgd, ref parametriMgd); }
		public virtual string getDescrizioneTipo() { return E == null ? null : E.Nome; }
		public virtual int getDato(DatoMgd dato) { return Eng.Get(E, dato.tipo, dato, false); }
		public virtual bool isValido() { return Piattaforma != null; }
		public virtual void next() { Piattaforma = (ICAsseCPoint*)Engine.Ptr(E == null ? null : E.Sibling(1)); }
		public virtual void prec() { Piattaforma = (ICAsseCPoint*)Engine.Ptr(E == null ? null : E.Sibling(-1)); }
	}

	internal unsafe partial class PiattaformaFactoryMgd
	{
		/// <summary>A new platform record of the given type (PIAT_TIPO), not yet in any alignment.</summary>
		private ICAsseCPoint* getICAsseCPoint(int tipo_piatt)
		{
			return (ICAsseCPoint*)Engine.Ptr(new EngObj(Engine.OT_ASSECPOINT, tipo_piatt));
		}
		/// <summary>A detached copy of the platform (values and norm), to be added with AggiungiAggiornaPiattaforma.</summary>
		public override object getCopiaPiattaforma(IPiattaformaIterator_8 piattaforma)
		{
			EngObj p = Engine.Of(((PiattaformaIterator)piattaforma).getPtr());
			return new PiattaformaIterator((ICAsseCPoint*)Engine.Ptr(p == null ? null : p.Copia()));
		}
	}

	internal unsafe partial class SegmentoTrIterator_8
	{
		private EngObj E { get { return Engine.Of(seg); } }
		public virtual void Next() { seg = (ICSegmentoTr*)Engine.Ptr(E == null ? null : E.Sibling(1)); }
		public virtual void Prec() { seg = (ICSegmentoTr*)Engine.Ptr(E == null ? null : E.Sibling(-1)); }
		public virtual bool IsValido() { return seg != null; }
		public virtual ISegmentoTrIterator_8 getCopia() { return new SegmentoTrIterator_8(seg); }
		/// <summary>Whether the segment is of the given SEG_TIPO_ENUM kind.</summary>
		public virtual bool IsA(int tipo) { Val v = E == null ? null : E.Get((int)SEGMENTOTR_ENUM.SEG_TIPO); return v != null && v.intero == tipo; }
		public virtual int getDato(DatoMgd dato) { return Eng.Get(E, dato.tipo, dato, false); }
		public virtual int setDato(DatoMgd dato) { return Eng.Set(E, dato.tipo, dato); }
	}

	internal unsafe partial class DiagVelocitaIterator
	{
		private EngObj E { get { return Engine.Of(DVel); } }
		/// <summary>dato.tipo is a DIAG_VELOCITA code (chainage or speed) of the current point.</summary>
		public virtual int getDato(DatoMgd dato) { return Eng.Get(E, dato.tipo, dato, false); }
		public virtual bool isValido() { return DVel != null; }
		public virtual void next() { DVel = (puntivelocita*)Engine.Ptr(E == null ? null : E.Sibling(1)); }
		public virtual void prec() { DVel = (puntivelocita*)Engine.Ptr(E == null ? null : E.Sibling(-1)); }
	}
}
