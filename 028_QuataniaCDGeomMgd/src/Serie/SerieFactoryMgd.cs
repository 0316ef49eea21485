/*
 * Creates a native series with ICSerie.factory(0, 11, 1) and wraps it through
 * CDFactory.getICDObjectWrapper. A null native result leaves the return value null.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;

using SERIE_Namespace;




namespace Quatania.CDGeomMgd.Serie
{
	internal unsafe class SerieFactoryMgd: ISerieFactoryMgd
	{

		public override ISerie getSerie()
		{
			ISerie serie=null;
			ICSerie *icSerie;
			icSerie=ICSerie.factory(0,11,1);


			if (icSerie!=null)
				
			serie=(ISerie)CDFactory.getICDObjectWrapper((ICDObject*)icSerie);
															
			return	serie;
		}
		
	}
}
