/*
 * Declares a concrete CUITreeNode with only an empty parameterless constructor, so all setup comes
 * from the base class's parameterless constructor and no state is added.
 */
using System.Windows.Forms;

using StringCollection = System.Collections.Specialized.StringCollection;

using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Colors.Internal;
using Autodesk.AutoCAD.Customization.RibbonHelper.Utility;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUILabelTreeNode : CUITreeNode
	{
		public CUILabelTreeNode()
		{
		}
	}
}
