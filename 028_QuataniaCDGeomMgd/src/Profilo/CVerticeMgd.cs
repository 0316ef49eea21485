/*
 * Holds a native vertex pointer. getCopia makes a second wrapper over the same pointer, not a copy
 * of the vertex.
 */
using Quatania.CDGeomMgd.Profilo;

using Quatania.CDGeomMgd;

namespace Quatania.CDGeomMgd.Profilo
{
	internal unsafe partial class CVerticeMgd : IVerticeMgd
	{
		private ICVertice *vert;

		public CVerticeMgd(ICVertice *v)
		{
			vert=v;
		}

		public virtual IVerticeMgd getCopia()
		{
			return new CVerticeMgd(vert);
		}

		public ICVertice * getPtr()
		{
			return vert;
		}
	}
}
