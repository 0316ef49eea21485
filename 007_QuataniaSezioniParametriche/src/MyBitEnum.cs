/*
 * Wraps an int as a bit mask of TipoLegge flags; the implicit conversion lets any int be used
 * where a MyBitEnum is expected, and has tests for flags.
 */
using System;

using	Autodesk.AutoCAD.Runtime;
using	Autodesk.AutoCAD.DatabaseServices;
using	Autodesk.AutoCAD.Windows;
using	Autodesk.AutoCAD.EditorInput;
using System.Windows.Forms;
using System.Collections.Generic;

using Quatania.CADFactoryMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Sezione;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
	public class MyBitEnum
	{
		private int _valore;

		public MyBitEnum (int val)
		{
			this._valore = val;
		}

		public static implicit operator MyBitEnum (int val)
		{
			return new MyBitEnum(val);
		}

		/// <summary>
		/// True only when every bit of legge is set: a mask of 5 has a legge of value 4 (5&amp;4=4)
		/// but not 6 (5&amp;6=4); a legge of 0 always matches.
		/// </summary>
		public bool has (Quatania.CDGeomMgd.Sezione.TipoLegge legge)
		{
			if ((this._valore & (int)legge ) == (int)legge)
				return true;
			return false;
		}
	}
}
