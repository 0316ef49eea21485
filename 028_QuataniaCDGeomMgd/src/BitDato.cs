/*
 * Wraps a native ICBitDato in CDObjectMgd, and getPtr casts the stored pointer back.
 */
using Quatania.CDGeomMgd;

namespace Quatania.CDGeomMgd
{
	internal unsafe partial class BitDato: CDObjectMgd, IBitDato
	{
		public BitDato(ICBitDato* e):base((ICDObject*)e)
		{
		}

		new public ICBitDato* getPtr()
		{
			return (ICBitDato*)this._cdObj;
		}
	}
}
