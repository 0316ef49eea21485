/*
 * Wraps a native ICCombo in CDObjectMgd; getPtr returns the stored pointer cast back to ICCombo.
 */
using Quatania.CDGeomMgd.DatoViewProperty;

using Quatania.CDGeomMgd;

using DATOVIEWPROPERTY;


namespace Quatania.CDGeomMgd.DatoViewProperty
{
	internal unsafe partial class Combo : CDObjectMgd, ICombo
	{
		public Combo(ICCombo *e) : base((ICDObject*)e)
		{
		}

		new public ICCombo* getPtr()
		{
			return (ICCombo*)this._cdObj;
		}
	}
}
