using System.Collections;
using System.Linq;
using CDEngine;

namespace Quatania.CDGeomMgd.Norma
{
	/// <summary>
	/// The engine side of NormaMgd over the engine's norm catalogue. The road types of a norm are
	/// its children (each a DatoMgd: intero the code, stringa the name).
	/// </summary>
	internal unsafe partial class NormaMgd
	{
		public virtual int getCodNorma() { return E == null ? 0 : E.Istanza; }
		/// <summary>
		/// An empty custom type name (TIPOPERSONALIZZATO) gets a new one, handed back in dato.stringa.
		/// With ricalcola_tutto set, a new road type (CODSTRADA_LINEA) takes that type's values from the
		/// catalogue (an unknown type is refused) and a custom type name (TIPOPERSONALIZZATO) those saved under it.
		/// </summary>
		public override int setDato(DatoMgd dato, int ricalcola_tutto)
		{
			if (dato.tipo == (int)GENERALI_DATO.TIPOPERSONALIZZATO && string.IsNullOrEmpty(dato.stringa)) dato.stringa = NuovoNome();
			if (ricalcola_tutto != 0 && dato.tipo == (int)GENERALI_DATO.CODSTRADA_LINEA && setTipo(dato.intero) == 0) return 0;
			DatoMgd cod = new DatoMgd();
			if (ricalcola_tutto != 0 && dato.tipo == (int)GENERALI_DATO.TIPOPERSONALIZZATO && getDato((int)GENERALI_DATO.CODSTRADA_LINEA, cod) != 0)
				setTipo(cod.intero, dato.stringa);
			return base.setDato(dato, ricalcola_tutto);
		}
		public virtual int setTipo(int cod) { return setTipo(cod, ""); }
		/// <summary>Takes the values of road type cod (or of the custom one named nome_persMgd) from the catalogue norm.</summary>
		public virtual int setTipo(int cod, string nome_persMgd)
		{
			if (E == null) return 0;
			EngObj t = Engine.Norme.FirstOrDefault(n => n.Istanza == E.Istanza && n.Nome == (nome_persMgd ?? ""));
			EngObj tipo = t == null ? null : t.Figli.FirstOrDefault(f => f.Get((int)GENERALI_DATO.CODSTRADA_LINEA) != null && f.Get((int)GENERALI_DATO.CODSTRADA_LINEA).intero == cod);
			if (tipo == null) return 0;
			foreach (int c in tipo.Ordine) E.Set(c, tipo.Get(c).Copia());
			return 1;
		}
		/// <summary>The road type's name (TIPOSTRADA_LINEA) followed by the first number no custom type of this norm has.</summary>
		private string NuovoNome()
		{
			DatoMgd tipo = new DatoMgd();
			getDato((int)GENERALI_DATO.TIPOSTRADA_LINEA, tipo);
			int n = 1;
			while (Engine.Norme.Any(x => x.Istanza == getCodNorma() && x.Nome == tipo.stringa + " " + n)) n++;
			return tipo.stringa + " " + n;
		}
		public virtual ArrayList getLISTATIPI() { return Tipi(""); }
		public virtual ArrayList getLISTATIPIPersonalizzati(int tipo)
		{
			ArrayList l = new ArrayList();
			foreach (EngObj n in Engine.Norme.Where(n => n.Istanza == getCodNorma() && n.Nome != ""))
				foreach (DatoMgd d in Tipi(n.Nome)) if (d.intero == tipo) { d.stringa = n.Nome; l.Add(d); }
			return l;
		}
		private ArrayList Tipi(string nome)
		{
			ArrayList l = new ArrayList();
			EngObj t = Engine.Norme.FirstOrDefault(n => n.Istanza == getCodNorma() && n.Nome == nome);
			if (t != null)
				foreach (EngObj f in t.Figli)
				{
					DatoMgd d = new DatoMgd((int)DatoMgd.TIPO.INTERO);
					Eng.Get(f, (int)GENERALI_DATO.CODSTRADA_LINEA, d, false);
					Val strada = f.Get((int)GENERALI_DATO.TIPOSTRADA_LINEA);
					d.stringa = strada != null ? strada.stringa : f.Nome;
					l.Add(d);
				}
			return l;
		}
		/// <summary>Saves this norm's current values as a custom road type under its name (code 5); refuses an existing name unless sovrascrivi.</summary>
		public virtual int SalvaPersonalizzata(int sovrascrivi)
		{
			Val nome = E == null ? null : E.Get((int)GENERALI_DATO.TIPOPERSONALIZZATO);
			if (nome == null || nome.stringa == "") return 0;
			EngObj pers = Engine.Norme.FirstOrDefault(n => n.Istanza == E.Istanza && n.Nome == nome.stringa);
			if (pers != null && sovrascrivi == 0) return 0;
			if (pers == null) Engine.Norme.Add(pers = new EngObj(E.Tipo, E.Istanza) { Nome = nome.stringa });
			EngObj tipo = E.Copia();
			tipo.Figli.Clear();
			tipo.Nome = nome.stringa;
			pers.Figli.RemoveAll(f => f.Nome == tipo.Nome);
			pers.Add(tipo);
			Engine.SalvaCatalogo();
			return 1;
		}
		/// <summary>Reads the default norm of this code, kept by SalvaDefaultNorma.</summary>
		public virtual int LeggiDefaultNorma()
		{
			EngObj d = Engine.Norme.FirstOrDefault(n => n.Istanza == getCodNorma() && n.Nome == DEFAULT);
			if (d == null) return 0;
			foreach (int c in d.Ordine) E.Set(c, d.Get(c).Copia());
			return 1;
		}
		public virtual int SalvaDefaultNorma()
		{
			if (E == null) return 0;
			Engine.Norme.RemoveAll(n => n.Istanza == E.Istanza && n.Nome == DEFAULT);
			EngObj d = E.Copia();
			d.Nome = DEFAULT;
			Engine.Norme.Add(d);
			Engine.SalvaCatalogo();
			return 1;
		}
		private const string DEFAULT = "*default*";
		/// <summary>Makes this norm the current one of its kind (road or railway), read back by CNorma.factory.</summary>
		public virtual int setCNorma_Corrente()
		{
			if (E == null) return 0;
			Engine.Corrente[getCodNorma() >= (int)TIPONORMA.NORMA_STR ? (int)TIPONORMA.NORMA_STR : (int)TIPONORMA.NORMA_FERROVIARIA] = E.Copia();
			return 1;
		}
		/// <summary>Norm calculations are the real engine's; the stand-in answers none.</summary>
		public virtual int calcolaDato(int funzione, ArrayList dati_in, ArrayList dati_out) { return 0; }
	}
}
