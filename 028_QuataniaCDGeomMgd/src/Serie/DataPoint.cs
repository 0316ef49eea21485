/*
 * Wraps a native ICDataPoint in CDObjectMgd; getPtr returns the base pointer cast back to
 * ICDataPoint.
 */
using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;
using SERIE_Namespace;


namespace Quatania.CDGeomMgd.Serie
{
	internal unsafe partial class DataPoint: CDObjectMgd, IDataPoint
	{
		public DataPoint(ICDataPoint* serie): base((ICDObject*)serie)
		{
		
		}

		new public ICDataPoint* getPtr()
		{
			return (ICDataPoint*)_cdObj;
		}
	
		
	}
}
