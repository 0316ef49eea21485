/*
 * Wraps a native ICSezioneTipoBlocco in CDObjectMgd; getPtr returns the shared base pointer cast
 * back to that type.
 */
using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd.Sezione;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.Sezione
{
	internal unsafe partial class SezioneTipoBlocco : CDObjectMgd, ISezioneTipoBlocco
	{
		public SezioneTipoBlocco(ICSezioneTipoBlocco *sez) : base((ICDObject*)sez)
		{		
		}

		new public ICSezioneTipoBlocco *getPtr()
		{
			return (ICSezioneTipoBlocco*) this._cdObj;
		}

	}
}
