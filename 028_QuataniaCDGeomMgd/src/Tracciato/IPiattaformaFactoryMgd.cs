/*
 * Declares how platforms are made by type and copied from an existing iterator. getFactory returns
 * a new PiattaformaFactoryMgd for any type value.
 */
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using ASSE_PUNTI_CONTROLLO;
using Quatania.CDGeomMgd.GestOggetto;



namespace Quatania.CDGeomMgd.Tracciato
{
	public unsafe abstract class IPiattaformaFactoryMgd
	{
		public abstract object getPiattaforma( int tipo_piatt);
		public abstract object getCopiaPiattaforma(IPiattaformaIterator_8 piattaforma);
		
		public static IPiattaformaFactoryMgd getFactory(int type)
		{
		
			
			return new PiattaformaFactoryMgd();
		}
	}
}
