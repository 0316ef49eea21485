/*
 * Wraps a native ICText in CDObjectMgd; getPtr returns the stored base pointer cast back to
 * ICText.
 */
using Quatania.CDGeomMgd.DatoViewProperty;

using Quatania.CDGeomMgd;

using DATOVIEWPROPERTY;


namespace Quatania.CDGeomMgd.DatoViewProperty
{
	internal unsafe class Text : CDObjectMgd, IText
	{
		public Text(ICText *e) : base((ICDObject*)e)
		{
		}

		new public ICText* getPtr()
		{
			return (ICText*)this._cdObj;
		}
	}
}
