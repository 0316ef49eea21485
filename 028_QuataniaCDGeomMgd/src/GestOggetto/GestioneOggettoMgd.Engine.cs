/*
 * Gives managed access to a title block held by the engine. caricaDaId loads the object by id and
 * stores its pointer in gestOgg. Every getter then resolves that pointer again through the E
 * property and reads coded values from it. When nothing is loaded or a value is absent, the
 * getters fall back to 0, an empty string, null or an unloaded alignment.
 */
using System.Linq;
using CDEngine;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.Tracciato;

namespace Quatania.CDGeomMgd.GestOggetto
{
	/// <summary>
	/// The engine side of the title block (cartiglio): a drawing object loaded by its CAD id.
	/// </summary>
	internal unsafe partial class GestioneOggettoMgd
	{
		// codes of the title block's values in the engine object
		internal const int ORIGINE = 1, PROG_INIZIALE = 2, PROG_FINALE = 3, QUOTA_RIF = 4, QUOTA_MAX = 5, NOME = 6, TIPO = 7;
		private EngObj E { get { return Engine.Of(gestOgg); } }
		/// <summary>
		/// A missing object and a missing value both read as 0, so a caller cannot tell them from a
		/// stored zero.
		/// </summary>
		private double Reale(int code) { Val v = E == null ? null : E.Get(code); return v == null ? 0 : v.reale; }

		public virtual bool isValido() { return E != null && E.Id != 0; }
		/// <summary>
		/// Returns 1 only when the id names an object of the title-block type. On 0, gestOgg keeps
		/// whatever it held before, so an earlier successful load stays in effect.
		/// </summary>
		public virtual int caricaDaId(long objIdLong)
		{
			EngObj o = Engine.Carica(objIdLong);
			if (o == null || o.Tipo != Engine.OT_GESTIONEOGGETTO) return 0;
			gestOgg = (ICGestioneOggetto*)Engine.Ptr(o);
			return 1;
		}
		public virtual Punto3dMgd getOrigine()
		{
			DatoMgd d = new DatoMgd();
			Eng.Get(E, ORIGINE, d, true);
			return d.punto;
		}
		public virtual double getProgressivaIniziale() { return Reale(PROG_INIZIALE); }
		public virtual double getProgressivaFinale() { return Reale(PROG_FINALE); }
		public virtual double getQuotaRiferimento() { return Reale(QUOTA_RIF); }
		public virtual double getQuotaMax() { return Reale(QUOTA_MAX); }
		public virtual string getNome() { Val v = E == null ? null : E.Get(NOME); return v == null ? "" : v.stringa; }
		/// <summary>A GestOggetto.K code (CD_RR for a profile title block).</summary>
		public virtual int getTipoCartiglio() { Val v = E == null ? null : E.Get(TIPO); return v == null ? 0 : v.intero; }
		/// <summary>
		/// This only clears gestOgg; the engine object itself is left as it is.
		/// </summary>
		public virtual void liberaPtr() { gestOgg = null; }
		public virtual ITracciatoMgd getTracciatoAssociato()
		{
			EngObj t;
			TracciatoMgd trac = new TracciatoMgd();
			// A title block without a "tracciato" link still returns a TracciatoMgd, just never
			// loaded, rather than null.
			if (E != null && E.Rif.TryGetValue("tracciato", out t) && t != null) trac.caricaDaId(t.Id);
			return trac;
		}
		public virtual IGroup GetGruppoICPolilinee()
		{
			EngObj g = E == null ? null : E.Child(Engine.OT_GROUP);
			return g == null ? null : new Group((ICDObject_Group*)Engine.Ptr(g));
		}
		public virtual IPolilinea GetICPolilinea(string nome)
		{
			EngObj g = E == null ? null : E.Child(Engine.OT_GROUP);
			// Takes the first polyline record in the block's group whose POL_NAME equals nome
			// exactly; the == comparison is ordinal and case-sensitive, and records without a name
			// are skipped.
			EngObj p = Eng.Records(g).FirstOrDefault(r => r.Get((int)IPolilinea.Dato.POL_NAME) != null && r.Get((int)IPolilinea.Dato.POL_NAME).stringa == nome);
			return p == null ? null : new Polilinea((ICPOLILINEA_NAMESPACE.ICPolilinea*)Engine.Ptr(p));
		}
	}
}
