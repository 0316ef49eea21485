/*
 * Holds a native ICGestioneOggetto pointer, either given or fetched from
 * ICGestioneOggetto.getGestioneOggetto. Rilascia only suppresses finalization of the wrapper and
 * does nothing with the pointer.
 */
using System;

using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd.GestOggetto;

namespace Quatania.CDGeomMgd.GestOggetto
{
	internal unsafe partial class  GestioneOggettoMgd : IGestioneOggettoMgd
	{
		private ICGestioneOggetto *gestOgg;

		public GestioneOggettoMgd(ICGestioneOggetto *pObj)
		{
			gestOgg=pObj;
		}

		public GestioneOggettoMgd()
		{
			gestOgg=ICGestioneOggetto.getGestioneOggetto();
		}

		public ICGestioneOggetto* getPtr()
		{
			return gestOgg;
		}

			public void Rilascia()
			{
				System.GC.SuppressFinalize(this);
			}
	}
}
