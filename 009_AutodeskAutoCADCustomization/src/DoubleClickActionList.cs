/*
 * Typed list of DoubleClickAction objects built on CollectionBase; Add and the indexer cast
 * through the base class's untyped List.
 */
using System.Collections;
using System.Windows.Forms;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Customization
{
	internal class DoubleClickActionList:CollectionBase
	{
		public void Add (DoubleClickAction dca)
		{
			List.Add (dca);
		}

		public DoubleClickAction this [int index]
		{
			get{return (DoubleClickAction)List [index];}
			set{List [index] = (DoubleClickAction)value;}
		}
	}
}
