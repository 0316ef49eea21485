/*
 * Wraps a native ICSerie in CDObjectMgd, and getPtr casts the base pointer back to ICSerie. The
 * bool result of get_IsSynchronized is marshalled as a one-byte value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;
using SERIE_Namespace;


namespace Quatania.CDGeomMgd.Serie
{
	internal unsafe partial class Serie: CDObjectMgd, ISerie
	{

		public Serie(ICSerie* serie): base((ICDObject*)serie)
		{

		}


		new public ICSerie* getPtr()
		{
			return (ICSerie*)_cdObj;
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return null;
		}

		public object get_SyncRoot()
		{
			return null;
		}
		[return : MarshalAs(UnmanagedType.U1)]
		public bool get_IsSynchronized()
		{
			return false;
		}

		public void CopyTo(Array e, int p)
		{
		}
	}
}
