/*
 * Asks the native factory for a data point and wraps it through CDFactory.getICDObjectWrapper. A
 * null native result gives null.
 */
using Quatania.CDGeomMgd;

namespace Quatania.CDGeomMgd.Serie
{
	internal unsafe class DataPointFactoryMgd: IDataPointFactoryMgd
	{

		public override IDataPoint getDataPoint()
		{
			IDataPoint data=null;
			
			SERIE_Namespace.ICDataPoint *dataPoint=IDataPointFactory.factory();

			if (dataPoint!=null)
				data=(IDataPoint)CDFactory.getICDObjectWrapper((ICDObject*)dataPoint);

				return data;
				
		}
		
	}
}
