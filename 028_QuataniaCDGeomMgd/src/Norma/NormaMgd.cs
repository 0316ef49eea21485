/*
 * Wraps a native CNorma that is either given or made by CNorma.factory(type, 0); in the second
 * case the base is first built with null. getCopia wraps the native copy in a new object. Rilascia
 * only suppresses the wrapper's finalizer.
 */
using System;


using Quatania.CDGeomMgd;
using NORME_NAMESPACE;

namespace Quatania.CDGeomMgd.Norma
{
	internal unsafe partial class NormaMgd: CDObjectMgd, INormaMgd
	{
		public NormaMgd(CNorma *pObj):base((ICDObject*)pObj)
		{
		}

		

		public NormaMgd(int type) : base((ICDObject*)null)
		{
				_cdObj =(ICDObject*)CNorma.factory(type,0);
		}

		new public CNorma* getPtr()
		{
			return (CNorma*)_cdObj;
		}

		public override ICDObjectMgd getCopia()
		{
		
			return (INormaMgd)new NormaMgd(this.getPtr()->getCopia());	
		}

		public void Rilascia()
		{
			System.GC.SuppressFinalize(this);
		}
	
	}

	
}
