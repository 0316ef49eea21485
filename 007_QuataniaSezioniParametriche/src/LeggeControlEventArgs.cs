/*
 * Carries the law string from a control to LeggeChanged subscribers, stored exactly as given, null
 * included.
 */
using System;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// Summary description for LeggeControlEventArgs.
	/// </summary>
	public class LeggeControlEventArgs : System.EventArgs
	{
		private string _legge;

		public LeggeControlEventArgs(string str) 
		{
			this.Legge = str;
		}

		public string Legge
		{
			get
			{
				return(this._legge);
			}
			set
			{
				this._legge = value;
			}
		}
	}
	
}
