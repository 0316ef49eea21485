/*
 * getFactory returns a new DataPointFactoryMgd whatever the type; getDataPoint is implemented by
 * that subclass.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using SERIE_Namespace;


namespace Quatania.CDGeomMgd.Serie
{
	public unsafe abstract class IDataPointFactoryMgd
	{
		public abstract IDataPoint getDataPoint();

	
		public static IDataPointFactoryMgd getFactory(int type)
		{
		
			return (IDataPointFactoryMgd) new DataPointFactoryMgd();
		}	
	}
}
