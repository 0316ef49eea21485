/*
 * Lists road or railway norms from the engine catalogue and hands out the norm factory, which
 * getFactory builds whatever type it gets.
 */
using Quatania.CDGeomMgd.Norma;
using NORME_NAMESPACE;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.Norma
{
	public unsafe abstract class INormaFactoryMgd
	{
		public const int INORMA = 0, NORMA_RACCORDI = (int)TIPONORMA.NORMA_STR;
		public abstract object getNorma(int type);
		/// <summary>The road norms of the catalogue (DatoMgd: intero the norm code, stringa its name).</summary>
		public static System.Collections.ArrayList LeggiElencoNormeStradali() { return Elenco(true); }
		public static System.Collections.ArrayList LeggiElencoNormeFerrovie() { return Elenco(false); }
		private static System.Collections.ArrayList Elenco(bool strade)
		{
			System.Collections.ArrayList l = new System.Collections.ArrayList();
			// Keeps only entries with an empty Nome and an Istanza other than NORMA_STR. An
			// Istanza above NORMA_STR counts as a road norm and one below as a railway norm, so
			// NORMA_STR itself appears in neither list. Each kept entry becomes an INTERO DatoMgd:
			// intero holds the code, and stringa holds the NOMENORMA value, or "" when Get returns
			// null.
			foreach (CDEngine.EngObj n in CDEngine.Engine.Norme)
				if (n.Nome == "" && n.Istanza != (int)TIPONORMA.NORMA_STR && (n.Istanza > (int)TIPONORMA.NORMA_STR) == strade)
				{
					DatoMgd d = new DatoMgd((int)DatoMgd.TIPO.INTERO);
					d.intero = n.Istanza;
					CDEngine.Val nome = n.Get((int)GENERALI_DATO.NOMENORMA);
					d.stringa = nome == null ? "" : nome.stringa;
					l.Add(d);
				}
			return l;
		}
		public static INormaFactoryMgd getFactory(int type)
		{
		
			return (INormaFactoryMgd) new NormaFactoryMgd();
		}	
	}
}
