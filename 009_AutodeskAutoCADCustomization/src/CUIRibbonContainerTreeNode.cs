/*
 * Base for ribbon tree nodes that hold child items, giving them the ribbon root and the tagged
 * ribbon item. It moves items inside a container list and then brings the child nodes into that
 * list's order, moves items between ribbon rows, and turns a live ribbon control found by id into
 * a new customization element with a matching button style or gallery display mode.
 */
using System.Collections;
using System.Windows.Forms;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Customization;

internal class CUIRibbonContainerTreeNode : CUIContainerTreeNode
{
    protected CUIRibbonContainerTreeNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType,
        TreeNodeImageIndex imageIndex, string labelOrResourceId = null, bool isResourceId = false) :
        base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
    {
    }

    protected RibbonRoot Ribbon => CUIFile.MenuGroup.RibbonRoot;

    internal RibbonItem Item => Tag as RibbonItem;

    /// <summary>Moves the items of the dragged nodes within the container before the insertion point (after it when
    /// insertAfter), then orders the child nodes as the container.</summary>
    protected TreeNodeCollection ReOrderingNodes(IList container, ArrayList movedItems, TreeNode insertionNode, bool insertAfter)
    {
        // If the node at the insertion point carries one of the moved items, nothing is moved and
        // the children stay as they are.
        TreeNode nextNode = getInsertionNode(insertionNode, insertAfter);
        if (nextNode == null || !movedItems.Contains(nextNode.Tag))
        {
            CUIFile.MoveItems(container, container, nextNode?.Tag, movedItems);
            ReOrderNodes(container);
        }
        return Nodes;
    }

    /// <summary>
    /// Split-button and panel-source nodes are rebuilt from scratch. Other containers reuse their
    /// child nodes, re-adding them in container order by matching each tag by reference; container
    /// [B, A] with children [A, B] gives [B, A]. Children whose tag is null or not in the container
    /// are left out of Nodes.
    /// </summary>
    protected void ReOrderNodes(IList container)
    {
        if (this is CUIRibbonSplitButtonNode || this is CUIRibbonPanelSourceNode)
        {
            rePopulateChildNodes();
            return;
        }

        var childNodesList = new ArrayList();
        childNodesList.AddRange(Nodes);
        Nodes.Clear();

        var sortedNodes = new ArrayList();

        foreach (var rowitem in container)
            foreach (TreeNode node in childNodesList)
                if (node.Tag != null && node.Tag == rowitem)
                {
                    sortedNodes.Add(node);
                    break;
                }

        Nodes.AddRange((TreeNode[])sortedNodes.ToArray(typeof(TreeNode)));
        childNodesList.Clear();
        sortedNodes.Clear();
    }

    /// <summary>
    /// Moves the ribbon items of the dragged nodes from the first node's parent row into this
    /// node's row, so all dragged nodes are taken to share that parent. Returns early when either
    /// side is not a ribbon row.
    /// </summary>
    public void moveTreeNodes(CUITreeNode nodeOver, TreeNode insertionNode, ArrayList treenodes)
    {
        var sourceNode = this;
        var sourceParent = (treenodes[0] as CUITreeNode).Parent.Tag as RibbonRow;
        if (sourceParent == null) return;
        var targetParent = sourceNode.Tag as RibbonRow;
        if (targetParent == null) return;
        foreach (TreeNode node in treenodes)
        {
            var item = node.Tag as RibbonItem;
            if (item != null)
            {
                // Every item is inserted at the same index, so each goes before the one inserted
                // before it; dragging A then B to index 0 gives B, A. Without an insertion node
                // items are appended in order.
                targetParent.Items.Insert(insertionNode != null ? insertionNode.Index : targetParent.Items.Count,
                    item);
                sourceParent.Items.Remove(item);
            }
        }

        targetParent.SetIsModified();
    }

    /// <summary>
    /// Standard size gives SmallWithText when text is shown, and Large size gives LargeWithText or
    /// LargeWithoutText; every other size and text combination maps to SmallWithoutText.
    /// </summary>
    private static RibbonButtonStyle ConvertRibbonButtonStyle(bool bShowText, Autodesk.Windows.RibbonItemSize size)
    {
        var style = RibbonButtonStyle.SmallWithoutText;
        if (bShowText && size == Autodesk.Windows.RibbonItemSize.Standard)
            style = RibbonButtonStyle.SmallWithText;
        else if (!bShowText && size == Autodesk.Windows.RibbonItemSize.Standard)
            style = RibbonButtonStyle.SmallWithoutText;
        else if (size == Autodesk.Windows.RibbonItemSize.Large)
            style = bShowText ? RibbonButtonStyle.LargeWithText : RibbonButtonStyle.LargeWithoutText;
        return style;
    }

    /// <summary>
    /// Maps the ribbon library's gallery mode to the customization enum value of the same name; any
    /// unlisted value falls back to ImagesOnly.
    /// </summary>
    public static GalleryDisplayMode ConvertGalleryDisplayMode(Autodesk.Windows.GalleryDisplayMode mode)
    {
        var displayMode = GalleryDisplayMode.ImagesOnly;
        switch (mode)
        {
            case Autodesk.Windows.GalleryDisplayMode.ImagesOnly:
                displayMode = GalleryDisplayMode.ImagesOnly;
                break;
            case Autodesk.Windows.GalleryDisplayMode.ImagesWithText:
                displayMode = GalleryDisplayMode.ImagesWithText;
                break;
            case Autodesk.Windows.GalleryDisplayMode.ImagesWithTextAndKeys:
                displayMode = GalleryDisplayMode.ImagesWithTextAndKeys;
                break;
            case Autodesk.Windows.GalleryDisplayMode.List:
                displayMode = GalleryDisplayMode.List;
                break;
            default:
                displayMode = GalleryDisplayMode.ImagesOnly;
                break;
        }

        return displayMode;
    }


    /// <summary>
    /// Builds a new customization element under parent for the live ribbon control registered under
    /// id, or returns null when none is found. The type checks run in order and the first match
    /// decides the element type. Command buttons are excluded from the button case and, like any
    /// unmatched type, become a plain RibbonControl.
    /// </summary>
    internal static RibbonItem GetRibbonControl(CustomizationElement parent, string id)
    {
        var o = RibbonContent.GetRibbonControl(id, false);
        if (o == null)
            return null;
        RibbonItem ci = null;
        if (o is Autodesk.Windows.RibbonToggleButton)
        {
            var rt = o as Autodesk.Windows.RibbonToggleButton;
            ci = new RibbonToggleButton(parent);
            (ci as RibbonToggleButton).ButtonStyle = ConvertRibbonButtonStyle(rt.ShowText, rt.Size);
        }
        else if (o is Autodesk.AutoCAD.Ribbon.RibbonDataBoundDropDown)
        {
            var rt = o as Autodesk.AutoCAD.Ribbon.RibbonDataBoundDropDown;
            ci = new RibbonDataBoundDropDown(parent);
            (ci as RibbonDropDown).ButtonStyle = ConvertRibbonButtonStyle(rt.ShowText, rt.Size);
        }
        else if (!(o is Autodesk.AutoCAD.Ribbon.RibbonCommandButton) && o is Autodesk.Windows.RibbonButton)
        {
            var rt = o as Autodesk.Windows.RibbonButton;
            ci = new RibbonButton(parent);
            (ci as RibbonButton).ButtonStyle = ConvertRibbonButtonStyle(rt.ShowText, rt.Size);
        }
        else if (o is Autodesk.Windows.RibbonGallery)
        {
            var rg = o as Autodesk.Windows.RibbonGallery;
            ci = new RibbonGalleryControl(parent);
            (ci as RibbonGalleryControl).DisplayMode = ConvertGalleryDisplayMode(rg.DisplayMode);
        }
        else
        {
            ci = new RibbonControl(parent);
        }

        return ci;
    }
}
