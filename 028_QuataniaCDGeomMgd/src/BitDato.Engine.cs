using System.Collections;
using CDEngine;

namespace Quatania.CDGeomMgd
{
	internal unsafe partial class BitDato
	{
		/// <summary>One DatoMgd per bit: intero the bit value, stringa its label.</summary>
		public virtual int getListaBit(ArrayList bits) { return Eng.Lista(E, bits, int.MinValue); }
	}
}

namespace Quatania.CDGeomMgd.DatoViewProperty
{
	internal unsafe partial class Combo
	{
		/// <summary>The entries of the combo; code 0 (DROPDOWNSTYLE) is its style, not an entry.</summary>
		public virtual int getLista(ArrayList items) { return Eng.Lista(E, items, (int)ICombo.Dato.DROPDOWNSTYLE); }
	}
}
