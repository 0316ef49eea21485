/*
 * Holds a native ICAsseCPoint pointer and exposes it both as a platform iterator and as a data
 * record.
 */
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;
using ASSE_PUNTI_CONTROLLO;
using Quatania.CDGeomMgd.GestOggetto;



namespace Quatania.CDGeomMgd.Tracciato
{
	internal unsafe partial class PiattaformaIterator : IPiattaformaIterator_0810
	{
		private ICAsseCPoint *Piattaforma;
		
		public PiattaformaIterator(ICAsseCPoint *piatt)
		{
			
			Piattaforma=piatt;
		}

		public ICAsseCPoint* getPtr()
		{
			return this.Piattaforma;
		}

		/// <summary>
		/// The copy shares the same native pointer; the platform itself is not duplicated.
		/// </summary>
		public virtual IPiattaformaIterator_8 getCopia()
		{
			
			return new PiattaformaIterator(this.Piattaforma);
		}

		/// <summary>
		/// Reinterprets the same pointer as a group member, so the record view and this iterator
		/// work on one native object.
		/// </summary>
		public virtual IDatiRecord getDatiRecord()
		{
			
			return (IDatiRecord)new GroupIterator((ICDObject_GroupMember*)this.Piattaforma);
		}
	}
}
