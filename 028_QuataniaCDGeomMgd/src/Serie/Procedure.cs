/*
 * Wraps a native ICProcedure in CDObjectMgd; getPtr casts the base pointer back.
 */
using Quatania.CDGeomMgd;
using SERIE_Namespace;

namespace Quatania.CDGeomMgd.Serie
{
	internal unsafe partial class Procedure: CDObjectMgd, IProcedure
	{
		public Procedure(ICProcedure* proc): base((ICDObject*)proc)
		{
		}

		new public ICProcedure* getPtr()
		{
			return (ICProcedure*)this._cdObj;
		}
	}
}
