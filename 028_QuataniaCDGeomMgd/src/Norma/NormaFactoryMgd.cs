/*
 * Creates NormaMgd wrappers either by norm type, through the native factory, or around a given
 * CNorma pointer.
 */
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd;
using NORME_NAMESPACE;


namespace Quatania.CDGeomMgd.Norma
{
	internal unsafe class NormaFactoryMgd : INormaFactoryMgd
	{
		public override object getNorma(int type)
		{
			
			return new NormaMgd(type);
		}	
		public object getNorma(CNorma* pObj)
		{
			return new NormaMgd(pObj);
		}
	}
}
