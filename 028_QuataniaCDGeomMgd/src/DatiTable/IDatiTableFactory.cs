/*
 * getFactory returns a new DatiTableFactory for any type value; getDatiTable is implemented by
 * that subclass.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;


namespace Quatania.CDGeomMgd.DatiTable
{
	public unsafe abstract class IDatiTableFactory
	{
		public abstract IDatiTable getDatiTable(int type);

	
		public static IDatiTableFactory getFactory(int type)
		{
		
			return new DatiTableFactory();

		}	
	}
}
