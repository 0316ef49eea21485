/*
 * getFactory returns a new ProcedureFactoryMgd for any type value; getProcedure is implemented by
 * that subclass.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using SERIE_Namespace;


namespace Quatania.CDGeomMgd.Serie
{
	public unsafe abstract class IProcedureFactoryMgd
	{
		public abstract IProcedure getProcedure();

		public static IProcedureFactoryMgd getFactory(int type)
		{
		
			return (IProcedureFactoryMgd) new ProcedureFactoryMgd();
			
		}	
	}	
}
