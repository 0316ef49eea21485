/*
 * Adds an abstract layer over CUITreeNode whose only member is a protected constructor that
 * forwards every argument unchanged, letting the label default to null and the resource flag to
 * false.
 */
using System.Windows.Forms;

using StringCollection = System.Collections.Specialized.StringCollection;

using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;


namespace Autodesk.AutoCAD.Customization
{
	public abstract class CUIContainerTreeNode : CUITreeNode
	{
		protected CUIContainerTreeNode( CustomizationSection cuiFile, object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex,
			string labelOrResourceId = null, bool isResourceId = false)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{
		}
	}
}
