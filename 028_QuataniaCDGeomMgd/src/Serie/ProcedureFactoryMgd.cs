/*
 * Builds a native procedure with IProcedureFactory.factory(100, 0) and wraps it through
 * CDFactory.getICDObjectWrapper. It returns null when the native call gives null.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using SERIE_Namespace;


namespace Quatania.CDGeomMgd.Serie
{
	internal unsafe class ProcedureFactoryMgd: IProcedureFactoryMgd
	{
		public override IProcedure getProcedure()
		{
			IProcedure proc=null;
			ICProcedure *procedure;
			
			procedure=IProcedureFactory.factory(100,0);
			if(procedure!=null)
				proc=(IProcedure)CDFactory.getICDObjectWrapper((ICDObject*)procedure);	
			return proc;
		}		
	}
}
