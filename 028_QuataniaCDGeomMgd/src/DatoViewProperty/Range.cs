/*
 * Wraps a native ICRange in CDObjectMgd; getPtr returns the shared base pointer cast back to
 * ICRange.
 */
using System;

using Quatania.CDGeomMgd.DatoViewProperty;

using Quatania.CDGeomMgd;

using DATOVIEWPROPERTY;

namespace Quatania.CDGeomMgd.DatoViewProperty
{
	internal unsafe class Range : CDObjectMgd, IRange
	{
		public Range(ICRange *e) : base((ICDObject*)e)
		{
		}

		new public ICRange* getPtr()
		{
			return (ICRange*)this._cdObj;
		}
	}
}
