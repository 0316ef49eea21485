/*
 * getProfilo passes the type on to a CPROFILOMgd constructor that takes an int.
 */
using Quatania.CDGeomMgd.Profilo;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.Profilo
{
	internal unsafe class ProfiloFactoryMgd : IProfiloFactoryMgd
	{
		public override object getProfilo(int type)
		{
			return new CPROFILOMgd(type);
		}
	}
}
