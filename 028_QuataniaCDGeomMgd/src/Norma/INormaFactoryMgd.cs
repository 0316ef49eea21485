using Quatania.CDGeomMgd.Norma;
using NORME_NAMESPACE;
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.Norma
{
	public unsafe abstract class INormaFactoryMgd
	{
		public abstract object getNorma(int type);
		/// <summary>
		/// The type argument is ignored; a new NormaFactoryMgd is always returned.
		/// </summary>
		public static INormaFactoryMgd getFactory(int type)
		{
		
			return (INormaFactoryMgd) new NormaFactoryMgd();
		}	
	}
}
