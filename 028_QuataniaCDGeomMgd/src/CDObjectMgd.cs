/*
 * Holds the base wrapper around a native ICDObject pointer, and the event-args type that carries a
 * DatoMgd to handlers. The short overloads of setDato, getCodici and getDescrizioneDato first
 * check isValido and return 0 or null when it fails. Otherwise they forward to a longer overload
 * with a fixed extra argument.
 */
using System;
using System.Collections;


using Quatania.CDGeomMgd;


namespace Quatania.CDGeomMgd
{
	public class DatoEventArgs : EventArgs
	{
		private DatoMgd _dato;
		public DatoEventArgs(DatoMgd dato)
		{
			_dato=dato;
		}

		public DatoMgd Dato
		{
			get{return _dato;}
			set{_dato=value;}
		}
	}
	internal unsafe partial class CDObjectMgd : ICDObjectMgd
	{
        /// <summary>
        /// Shared by every subclass, which reads it back through its own typed getPtr. The
        /// constructor stores it as given, with no check.
        /// </summary>
        protected ICDObject* _cdObj;
		public CDObjectMgd(ICDObject* cdObj)
		{
			_cdObj=cdObj;
		}

		public ICDObject* getPtr()
		{
			return _cdObj;
		}

		public virtual int setDato(DatoMgd dato)
		{
			if(!this.isValido())
				return 0;
			else
				return setDato(dato, 1);
		}
		public virtual int getCodici(ArrayList arrayCodiciMgd, ref IParametri parametriMgd)
		{
			if(!this.isValido())
			{
				// On the invalid path the ref argument is replaced with null, so the caller does
				// not get back the object it passed in.
				parametriMgd=null;
				return 0;
			}
			else
				return getCodici(arrayCodiciMgd,ref parametriMgd, (int)CDCommand.CM_DEFAULT);
		}
		public virtual string getDescrizioneDato(int tipo_dato)
		{
			if (!this.isValido())
				return null;
			else
				return getDescrizioneDato(tipo_dato,2);
		}

		/// <summary>
		/// A call with only tipo_dato arrives here with 2 as tipo_descrizione, then goes on with
		/// 999999999 as the third argument.
		/// </summary>
		public virtual string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
		{
			if(!this.isValido())
				return null;
			else
				return getDescrizioneDato(tipo_dato,tipo_descrizione, 999999999);
		}
 
		// EVENTI
		
		public virtual event DatoEventHandler DatoChanged;
		protected virtual void OnDatoChanged(DatoEventArgs args)
		{
			// Checks for subscribers first, because invoking a null event would throw.
			if (DatoChanged != null)
				DatoChanged(this,args);
		}
				
	}
}
