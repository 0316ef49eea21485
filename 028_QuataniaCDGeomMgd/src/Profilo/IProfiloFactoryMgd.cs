/*
 * getFactory returns a ProfiloFactoryMgd only for type 3102 and null otherwise. GENERALE and
 * RACCORDI name two profile constants.
 */
using Quatania.CDGeomMgd.Profilo;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.Profilo
{
	public unsafe abstract class IProfiloFactoryMgd
	{
		public const int GENERALE = (int)COSTANTI.PROFILO, RACCORDI = (int)COSTANTI.PROFILO_STRADALE;
		public abstract object getProfilo(int type);
		public static IProfiloFactoryMgd getFactory(int type)
		{
		
			if(type==3102)
			{
				return (IProfiloFactoryMgd) new ProfiloFactoryMgd();
			}

			return null;
		}	
	}
}
