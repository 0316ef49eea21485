/*
 * Extends ITracciatoMgd with three parameterless getters, each returning its own iterator
 * interface.
 */
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CADInterfaceMgd;

namespace Quatania.CDGeomMgd.Tracciato
{
	public interface ITracciato_8 : ITracciatoMgd
	{
		IDiagVelocitaIterator_8 getDiagVelocitaIterator();
		IPiattaformaIterator_8 getPiattaformaIterator();
		ISegmentoTrIterator_8 getSegmentoTrIterator();
	}
}
