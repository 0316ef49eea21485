/*
 * Keeps the native ICParametri pointer it is built with.
 */
namespace Quatania.CDGeomMgd
{
	internal unsafe partial class Parametri : IParametri
	{
		private ICParametri* _par;

		public Parametri( ICParametri* par)
		{
			_par = par;
		}
	}
}
