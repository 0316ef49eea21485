/*
 * Adds an internal abstract layer over CUITreeNode whose protected constructor passes all six
 * arguments straight to the base; unlike the container layer, callers must always supply the label
 * and resource flag.
 */
using System.Windows.Forms;

using StringCollection = System.Collections.Specialized.StringCollection;

using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Colors.Internal;
using Autodesk.AutoCAD.Customization.RibbonHelper.Utility;

namespace Autodesk.AutoCAD.Customization
{
	internal abstract class CUIItemTreeNode : CUITreeNode
	{
		protected CUIItemTreeNode( CustomizationSection cuiFile, object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex,
			string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{
		}
	}
}
