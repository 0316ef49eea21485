using System.Collections;
using System.Linq;
using CDEngine;

namespace Quatania.CDGeomMgd
{
	/// <summary>
	/// The engine side of Parametri: permissions are the values under the IParametri.ALLOWED codes,
	/// the visible columns the object's declared codes, all columns those of its owner.
	/// </summary>
	internal unsafe partial class Parametri
	{
		private EngObj P { get { return Engine.Of(_par); } }

		public virtual int isValido() { return _par != null ? 1 : 0; }
		public virtual int isA(int tipo) { return Eng.IsA(P, tipo); }
		public virtual int getTipo() { return P == null ? 0 : P.Istanza; }
		public virtual string getDescrizioneTipo() { return P == null ? null : P.Nome; }
		public virtual int getCodici(ArrayList arrayCodici, ref IParametri parametri)
		{
			if (P == null || P.Codici == null) return 0;
			return Eng.Codici(Proprietario() ?? P, null, arrayCodici, ref parametri, (int)CDCommand.CM_DEFAULT, P.Codici);
		}
		public virtual int getAllCodici(ArrayList arrayCodiciMgd, ref IParametri parametri)
		{
			EngObj owner = P == null ? null : P.Padre;
			return owner == null ? 0 : Eng.Codici(Proprietario(), null, arrayCodiciMgd, ref parametri, (int)CDCommand.CM_DEFAULT, owner.Codici);
		}
		/// <summary>Where the values (and their descriptions) are: the owner's first record, else the owner.</summary>
		private EngObj Proprietario() { return P == null || P.Padre == null ? null : Eng.Records(P.Padre).FirstOrDefault() ?? P.Padre; }
		/// <summary>The codes whose RES flags include tipo_CDatoRES.</summary>
		public virtual int getElencoCodici(int tipo_CDatoRES, ArrayList arrayCodici)
		{
			if (P == null) return 0;
			foreach (int c in P.Ordine.Where(c => (P.Get(c).res & tipo_CDatoRES) != 0)) arrayCodici.Add(c);
			return arrayCodici.Count;
		}
		public virtual int getDato(int tipo_dato, DatoMgd datoMgd) { return Eng.Get(P, tipo_dato, datoMgd, true); }
		public virtual string getDescrizioneDato(int tipo_dato) { return getDescrizioneDato(tipo_dato, 2); }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione) { return getDescrizioneDato(tipo_dato, tipo_descrizione, 999999999); }
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali) { return P == null ? null : Engine.Descrivi(P, tipo_dato, tipo_descrizione, decimali); }
		public virtual int setDato(DatoMgd dato) { return setDato(dato, 1); }
		public virtual int setDato(DatoMgd dato, int ricalcola_tutto) { return Eng.Set(P, dato.tipo, dato); }
		/// <summary>An ALLOWED code without a stored value is allowed unless the block is the "none allowed" kind.</summary>
		public virtual int isAllowed(int enumallowed)
		{
			Val v = P == null ? null : P.Get(enumallowed);
			if (v != null) return v.booleano || v.intero != 0 ? 1 : 0;
			return getTipo() == (int)ICDObjectMgd.CdIstanceTypes.IS_CPARAMETRI_CODICIRECORD_CP_NONE_ALLOWED ? 0 : 1;
		}
		/// <summary>Puts the column datoMgd.intero at position index of the visible columns.</summary>
		public virtual int setDatoAt(int index, DatoMgd datoMgd)
		{
			if (P == null || P.Codici == null || index < 0 || index >= P.Codici.Count) return 0;
			P.Codici[index] = datoMgd.intero;
			return 1;
		}
	}
}
