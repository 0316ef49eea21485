using System;
using System.Collections;
using System.Linq;
using CDEngine;

namespace Quatania.CDGeomMgd.DatiTable
{
	/// <summary>
	/// The engine side of Group: records are the children of the engine group.
	/// </summary>
	internal unsafe partial class Group
	{
		public virtual int getTipo() { return E == null ? 0 : E.Istanza; }
		public virtual DateTime getDataCreazione() { return Data((int)Tempo.DATA_CREAZIONE); }
		public virtual DateTime getDataModifica() { return Data((int)Tempo.DATA_MODIFICA); }
		private DateTime Data(int code)
		{
			DatoMgd d = new DatoMgd();
			DateTime t;
			return getDato(code, d) != 0 && DateTime.TryParse(d.stringa, out t) ? t : DateTime.MinValue;
		}
		public virtual int isEmpty() { return Eng.Records(E).Any() ? 0 : 1; }
		/// <summary>The new record starts as a copy of the last one (empty when the table is), and is announced by RecordAdded.</summary>
		public virtual IDatiRecord addNew()
		{
			if (E == null) return null;
			EngObj last = Eng.Records(E).LastOrDefault();
			EngObj rec = E.Add(last != null ? last.Copia() : new EngObj(Engine.OT_GROUPMEMBER, (int)ICDObjectMgd.CdIstanceTypes.IS_CDOBJECT_GROUPMEMBER));
			GroupIterator it = new GroupIterator((ICDObject_GroupMember*)Engine.Ptr(rec));
			it.DatoChanged += Record_OnDatoChanged;
			OnRecordAdded(new DatiTableEventArgs((int)NaturaEvento.EV_RECORD_ADDED, it, null));
			return it;
		}
		public virtual int Remove(IDatiRecord record)
		{
			if (E == null || !E.Remove(Eng.Of(record))) return 0;
			OnRecordRemoved(new DatiTableEventArgs((int)NaturaEvento.EV_RECORD_REMOVED, record, null));
			return 1;
		}
		public virtual int getCodiciRecord(ArrayList arrayCodici)
		{
			IParametri p = null;
			return getCodiciRecord(arrayCodici, ref p, CDCommand.CM_DEFAULT);
		}
		/// <summary>The columns are the group's declared codes, else those of its first record.</summary>
		public virtual int getCodiciRecord(ArrayList arrayCodiciMgd, ref IParametri parametriMgd, CDCommand cmd)
		{
			if (E == null) return 0;
			return Eng.Codici(Eng.Records(E).FirstOrDefault() ?? E, E, arrayCodiciMgd, ref parametriMgd, (int)cmd, E.Codici);
		}
		/// <summary>An iterator before the first record; each record it hands out reports its changes to this group.</summary>
		public virtual IEnumerator GetEnumerator()
		{
			GroupIterator it = new GroupIterator(null);
			it.grp = E;
			it.CurrentInvoke += Record_OnCurrentInvoke;
			return it;
		}
		protected void Record_OnDatoChanged(object sender, DatoEventArgs datoArgs)
		{
			OnRecordChanged(new DatiTableEventArgs((int)NaturaEvento.EV_RECORD_CHANGED, (IDatiRecord)sender, datoArgs.Dato));
		}
	}

	internal unsafe partial class GroupIterator
	{
		internal EngObj grp;
		public virtual int getTipo() { return E == null ? 0 : E.Istanza; }
		public virtual bool MoveNext()
		{
			EngObj next = _cdObj == null ? Eng.Records(grp).FirstOrDefault() : E.Sibling(1);
			if (next == null) return false;
			_cdObj = (ICDObject*)Engine.Ptr(next);
			return true;
		}
	}
}
