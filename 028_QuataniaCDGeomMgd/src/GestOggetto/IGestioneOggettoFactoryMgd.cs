/*
 * CARTIGLIO is defined as the GESTIONE_OGGETTO constant. getFactory returns a factory only for
 * type 4 and null for any other value, so callers must check the result.
 */
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.GestOggetto
{
	public unsafe abstract	class IGestioneOggettoFactoryMgd
	{
		public const int CARTIGLIO = (int)K.GESTIONE_OGGETTO;
		public abstract object getGestioneOggetto(int type);
		public static IGestioneOggettoFactoryMgd getFactory(int type)
			{
			if (type==4)
					{
						return new GestioneOggettoFactoryMgd();
					}
			else
						return null;					
			}	
	}
}
