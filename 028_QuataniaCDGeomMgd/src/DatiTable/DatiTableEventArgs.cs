/*
 * Carries a table event to its handlers: a kind code, the record involved and the value. All three
 * are set once in the constructor and are exposed read-only.
 */
using System;


using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd.DatiTable
{
	public class DatiTableEventArgs : EventArgs
	{
		private int _tipo;
		private DatoMgd _dato;
		private IDatiRecord _record;
		public DatiTableEventArgs(int tipo,IDatiRecord record,DatoMgd dato)
		{
			_tipo=tipo;
			_dato=dato;
			_record=record;
		}

		public int Tipo
		{
			get{return _tipo;}
		}

		public DatoMgd Dato
		{
			get{return _dato;}
		}
		public IDatiRecord Record
		{
			get{return _record;}
		}
	}
}
