/*
 * Holds a native ICSegmentoTr pointer, which getPtr returns. Rilascia only suppresses the
 * wrapper's finalizer and has no effect on the native segment.
 */
using System;


using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using Quatania.CDGeomMgd.DatiTable;


namespace Quatania.CDGeomMgd.Tracciato
{
	internal unsafe partial class SegmentoTrIterator_8 : ISegmentoTrIterator_8
	{
		private ICSegmentoTr *seg;


		
		public SegmentoTrIterator_8(ICSegmentoTr *segTr)
		{
			seg= segTr;
				
		}


		public ICSegmentoTr * getPtr()
		{
			return seg;
		}

		public void Rilascia()
		{
			System.GC.SuppressFinalize(this);
		}
	
	}
}
