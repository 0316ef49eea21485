/*
 * Wraps a native ICImage in CDObjectMgd; getPtr returns the base pointer cast back to ICImage.
 */
using Quatania.CDGeomMgd.DatoViewProperty;

using Quatania.CDGeomMgd;

using DATOVIEWPROPERTY;


namespace Quatania.CDGeomMgd.DatoViewProperty
{
	internal unsafe class Image : CDObjectMgd, IImage
	{
		public Image(ICImage *e) : base((ICDObject*)e)
		{
		}

		new public ICImage* getPtr()
		{
			return (ICImage*)this._cdObj;
		}
	}
}
