/*
 * getPiattaforma fetches a native ICAsseCPoint for the given type through getICAsseCPoint and
 * wraps it in a PiattaformaIterator.
 */
using Quatania.CDGeomMgd.DatiTable; 
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;


namespace Quatania.CDGeomMgd.Tracciato
{
	internal unsafe partial class PiattaformaFactoryMgd : IPiattaformaFactoryMgd
	{
		public override object getPiattaforma(int tipo_piatt)
		{
			
			return new PiattaformaIterator(getICAsseCPoint(tipo_piatt));
			
		}
	}
}
