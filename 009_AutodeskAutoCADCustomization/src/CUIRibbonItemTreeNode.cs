/*
 * Base for single-item ribbon tree nodes that passes its construction arguments on and gives
 * subclasses the menu group's ribbon root as Ribbon.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

internal class CUIRibbonItemTreeNode : CUIItemTreeNode
{
    protected CUIRibbonItemTreeNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType,
        TreeNodeImageIndex imageIndex, string labelOrResourceId, bool isResourceId) :
        base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
    {
    }

    protected RibbonRoot Ribbon => CUIFile.MenuGroup.RibbonRoot;
}
