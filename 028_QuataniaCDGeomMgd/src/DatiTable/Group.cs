/*
 * Wraps a native group object and raises record events for it. getCodiciRecord checks isValido;
 * when that fails it nulls the parameters and returns 0, and otherwise it forwards with
 * CM_DEFAULT. Each On method raises its event only when handlers exist.
 */
using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.DatiTable
{
	internal unsafe partial class Group: CDObjectMgd, IGroup
	{
		public Group(ICDObject_Group *group) : base((ICDObject*)group)
		{
		}

		new public ICDObject_Group* getPtr()
		{
			return (ICDObject_Group*)this._cdObj;
		}

		public virtual int getCodiciRecord(System.Collections.ArrayList arrayCodici, ref IParametri parametri)
		{
			if (!this.isValido())
			{
				parametri=null;
				return 0;
			}
			else
				return getCodiciRecord(arrayCodici, ref parametri, CDCommand.CM_DEFAULT);
		}
		public virtual event DatiTableEventHandler RecordChanged;
		protected virtual void OnRecordChanged(DatiTableEventArgs args)
		{
			if (RecordChanged!= null)
				RecordChanged(this, args);
		}

		public virtual event DatiTableEventHandler RecordAdded;
		protected virtual void OnRecordAdded(DatiTableEventArgs args)
		{
			if (RecordAdded != null)
				RecordAdded(this, args);
		}

		public virtual event DatiTableEventHandler RecordRemoved;
		protected virtual void OnRecordRemoved(DatiTableEventArgs args)
		{
			if (RecordRemoved != null)
				RecordRemoved(this, args);
		}

		/// <summary>
		/// Subscribes Record_OnDatoChanged to the iterator carried in datoArgs.Dato.cdObj. This
		/// expects that object to be a GroupIterator, as GroupIterator.Current puts there; any
		/// other object makes the cast throw.
		/// </summary>
		protected void Record_OnCurrentInvoke(object sender, DatoEventArgs datoArgs)
		{
			((GroupIterator)datoArgs.Dato.cdObj).DatoChanged+= new GroupIterator.DatoEventHandler(Record_OnDatoChanged);
		}
	}
}
