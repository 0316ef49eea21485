/*
 * Wraps a native ICPolilinea as a CDObjectMgd and adds no members of its own.
 */
namespace Quatania.CDGeomMgd
{
	internal unsafe class Polilinea : CDObjectMgd, IPolilinea
	{
		public Polilinea(ICPOLILINEA_NAMESPACE.ICPolilinea *pol) : base((ICDObject*)pol)
		{
		}
	}

}
