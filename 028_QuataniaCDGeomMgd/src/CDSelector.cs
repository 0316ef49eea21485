/*
 * Declares an empty abstract base class whose only member is a parameterless constructor.
 */
using Quatania.CDGeomMgd;

namespace Quatania.CDGeomMgd
{
	public abstract class CDSelector
	{
		public CDSelector()
		{
		}
		
	}
}
