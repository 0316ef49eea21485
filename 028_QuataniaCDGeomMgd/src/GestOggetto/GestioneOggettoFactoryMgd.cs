/*
 * Builds GestioneOggettoMgd wrappers in two ways. By type, the type is not read and the wrapper is
 * built over the native default instance. Otherwise it wraps a given native pointer.
 */
using Quatania.CDGeomMgd.GestOggetto;

using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.GestOggetto
{
	internal unsafe class	GestioneOggettoFactoryMgd : IGestioneOggettoFactoryMgd
	{
		public override object getGestioneOggetto(int type)
		{
			
			return new GestioneOggettoMgd();
		}
		public object getGestioneOggetto(ICGestioneOggetto * pObj)
		{
			return new GestioneOggettoMgd(pObj);
		}
	}
}
