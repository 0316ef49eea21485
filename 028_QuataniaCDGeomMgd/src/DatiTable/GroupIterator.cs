/*
 * Wraps one native group member and hands out fresh wrappers of it. Reading Current builds a new
 * GroupIterator on the same pointer, packs it in a DatoMgd, raises CurrentInvoke with it and then
 * returns it. This lets a handler subscribe to the new wrapper before the caller uses it.
 */
using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.DatiTable
{
	internal unsafe partial class GroupIterator : CDObjectMgd, IGroupIterator
	{
		public delegate void DatoEventHandler (object sender, DatoEventArgs e);
		protected bool _isIterator;
		public GroupIterator(ICDObject_GroupMember *groupMem) : base((ICDObject*)groupMem)
		{
			_isIterator=false;
		}

		new public ICDObject_GroupMember *getPtr()
		{
			return (ICDObject_GroupMember*)this._cdObj;
		}

		public virtual object Current
		{
			get
			{
				DatoMgd dato = new DatoMgd();
				GroupIterator group= new GroupIterator(getPtr());
				dato.cdObj=group as ICDObjectMgd;
				DatoEventArgs e= new DatoEventArgs(dato);
				OnCurrentInvoke(e);
				return group;
			}
		}
		public virtual void Reset()
		{
			// After this call getPtr returns null, and so does every wrapper that Current makes
			// afterwards.
			_cdObj = null;
		}

		public override int setDato(DatoMgd datoMgd, int ricalcola_tutto)
		{
			return base.setDato(datoMgd,ricalcola_tutto);
		}
		/// <summary>
		/// Forwards with 1 as ricalcola_tutto. Unlike the base one-argument overload, it does not
		/// check isValido first.
		/// </summary>
		public override int setDato(DatoMgd datoMgd)
		{
			return setDato(datoMgd,1);
		}

		public event DatoEventHandler DatoChanged;
		protected override void OnDatoChanged(DatoEventArgs args)
		{
			if (DatoChanged != null)
				DatoChanged(this, args);
		}

		public event DatoEventHandler CurrentInvoke;
		protected void OnCurrentInvoke(DatoEventArgs args)
		{
			if (CurrentInvoke != null)
				CurrentInvoke(this, args);
		}

	}
}
