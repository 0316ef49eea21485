/*
 * getFactory returns a new SerieFactoryMgd whatever the type; getSerie is implemented by that
 * subclass.
 */
using Quatania.CDGeomMgd.Serie;
using SERIE_Namespace;

using Quatania.CDGeomMgd;

namespace Quatania.CDGeomMgd.Serie
{
	public unsafe abstract class ISerieFactoryMgd
	{
		public abstract ISerie getSerie();

	
		public static ISerieFactoryMgd getFactory(int type)
		{
		
			return (ISerieFactoryMgd) new SerieFactoryMgd();
		}	
	}
}
