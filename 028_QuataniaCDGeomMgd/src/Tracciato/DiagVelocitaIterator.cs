/*
 * Keeps, in DVel, the native puntivelocita pointer it is built with.
 */
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.GestOggetto;


namespace Quatania.CDGeomMgd.Tracciato
{
	internal unsafe partial class DiagVelocitaIterator : IDiagVelocitaIterator_8
	{
		private puntivelocita *DVel;

		public DiagVelocitaIterator(puntivelocita *dvel)
		{
			this.DVel=dvel;

		}
	}
}
