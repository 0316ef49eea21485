/*
 * Wraps a native ICSezioneTipo in CDObjectMgd; getPtr returns the base pointer cast back to that
 * type.
 */
using Quatania.CDGeomMgd;


using Quatania.CDGeomMgd.Sezione;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.Sezione
{
	internal unsafe partial class SezioneTipo : CDObjectMgd, ISezioneTipo
	{
		public SezioneTipo(ICSezioneTipo *sez) : base((ICDObject*)sez)
		{		
		}

		new public ICSezioneTipo *getPtr()
		{
			return (ICSezioneTipo*) this._cdObj;
		}

	}
}
