/*
 * Abstract base for tree nodes of single ribbon items. Create picks the node class for a ribbon
 * element tag and skips items hidden in the editor. Command-list drops go to a static handler
 * chosen by the type of the parent node's tag. The context menu gains toolbar entries when the
 * item sits in a quick access toolbar, directly or inside a split button, and dragging in a ribbon
 * control that is not allowed in such a toolbar is refused.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

internal abstract class CUIRibbonItemNode : CUIRibbonContainerTreeNode
{
    public CUIRibbonItemNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType,
        TreeNodeImageIndex imageIndex, string labelOrResourceId = null, bool isResourceId = false) :
        base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
    {
    }

    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
        // Dropping on a sibling of the same node class reorders through the parent; other targets
        // use the inherited handling.
        if (insertionNode.GetType() == GetType())
            return parentHandleReordering(nodes, insertionNode, insertAfter);

        // Call base version
        return base.OnReorderingNodes(nodes, insertionNode, insertAfter);
    }

    internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode nodeOver,
        MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
    {
        // Only menu macros and ribbon controls can be dropped here; anything else returns null.
        if (cle.isMenuMacro == false && cle.IsRibbonControl == false)
            return null;

        var parent = Parent.Tag;
        TreeNode node = null;

        // The branches are tested in order and the first match wins; a parent tag of none of these
        // types leaves the result null.
        if (parent is RibbonFoldPanel)
        {
            node = CUIRibbonFoldPanelNode.CommandListDrop(CUIFile, parent as RibbonItem, Parent, cle, nodeOver,
                noMode,
                macroAction);
        }
        else if (parent is RibbonItem)
        {
            node = CUIRibbonRowNode.CommandListDrop(CUIFile, parent as RibbonItem, Parent, cle, nodeOver, noMode,
                macroAction);
        }
        else if (parent is WorkspaceQuickAccessToolbar)
        {
            var wfat = parent as WorkspaceQuickAccessToolbar;
            // For a workspace toolbar entry, the drop goes to the quick access toolbar found by
            // its ToolbarId.
            var qatToolbar = CUIFile.getQuickAccessToolbar(wfat.ToolbarId);
            node = CUIQATToolbarNode.commandListDrop(CUIFile, qatToolbar, Parent, cle, nodeOver, noMode,
                macroAction);
        }
        else if (parent is QuickAccessToolbar)
        {
            var qatToolbar = parent as QuickAccessToolbar;
            node = CUIQATToolbarNode.commandListDrop(CUIFile, qatToolbar, Parent, cle, nodeOver, noMode,
                macroAction);
        }

        return node;
    }

    /// <summary>
    /// Returns null for a tag that is not a RibbonItem, is hidden in the editor, or matches none of
    /// the listed types. The checks run in order, so the first matching type decides the node
    /// class.
    /// </summary>
    internal static CUIRibbonContainerTreeNode Create(CustomizationSection cuiFile, object tag)
    {
        var item = tag as RibbonItem;
        if (item == null) return null;
        if (item.IsHiddenInEditor) return null;
        CUIRibbonContainerTreeNode node = null;
        if (tag is RibbonSplitButton)
            node = new CUIRibbonSplitButtonNode(tag as RibbonSplitButton, cuiFile);
        else if (tag is RibbonCommandButton)
            node = new CUIRibbonCommandButtonNode(tag as RibbonCommandButton, cuiFile);
        else if (tag is RibbonButton)
            node = new CUIRibbonButtonNode(tag as RibbonButton, cuiFile);
        else if (tag is RibbonToggleButton)
            node = new CUIRibbonToggleButtonNode(tag as RibbonToggleButton, cuiFile);
        else if (tag is RibbonDataBoundDropDown)
            node = new CUIRibbonDataBoundDropDownNode(tag as RibbonDataBoundDropDown, cuiFile);
        else if (tag is RibbonControlBase)
            node = new CUIRibbonControlNode(tag as RibbonControlBase, cuiFile);
        else if (tag is RibbonSeparator)
            node = new CUIRibbonItemSeparatorNode(tag as RibbonSeparator, cuiFile);
        else if (tag is RibbonFoldPanel)
            node = new CUIRibbonFoldPanelNode(tag as RibbonFoldPanel, cuiFile);
        else if (tag is RibbonRowPanel)
        {
            node = new CUIRibbonRowPanelNode(tag as RibbonRowPanel, cuiFile);
        }

        return node;
    }

    protected override void addContextMenuItems(ContextMenuStrip cm)
    {
        // An item counts as being in a quick access toolbar when its parent is a toolbar node or a
        // split button whose parent is one; only then are the separator, new toolbar and drop-down
        // entries added.
        var isQatNode = Parent is CUIQATToolbarNode;
        var isRibbonNode = Parent is CUIRibbonRowNode;
        if (!isQatNode)
            if (Parent is CUIRibbonSplitButtonNode)
            {
                var splitnodeparent = Parent as CUIRibbonSplitButtonNode;
                if (splitnodeparent != null) isQatNode = splitnodeparent.Parent is CUIQATToolbarNode;
            }

        if (isQatNode)
        {
            addEditMenuItem(cm, "CM_InsertSeparator", appendQATToolbarItemSeparator);
            addEditMenuItem(cm, "CM_New_QuickAccessToolbar", cm_NewQATToolbar_Click);
            addEditMenuItem(cm, "CM_NewDropdown", appendQATToolbarNewFlyout);
        }

        addContextMenuRenameDelete(cm, null, cm_Remove_Click);
        addMenuItemSeparator(cm);
        // Duplicate is offered only for items directly under a ribbon row, and Paste is enabled
        // only when pasting is allowed and editing is enabled.
        if (isRibbonNode)
            addMenuItem(cm, "CM_Duplicate", cm_Duplicate_Click, IsEditEnable);
        addMenuItem(cm, "CM_Copy", cm_Copy_Click);
        addMenuItem(cm, "CM_Paste", cm_Paste_Click, IsPasteAllowed() && IsEditEnable);
    }

    private void appendQATToolbarItemSeparator(object sender, EventArgs e)
    {
        addQATToolbarItemSeparator(this, this);
    }

    internal override void OnDragOver(DragEventArgs e)
    {
        // Inside a quick access toolbar the drag is refused as soon as any dragged ribbon control
        // has an id not allowed in a toolbar; otherwise the inherited drag handling decides.
        if (Parent is CUIQATToolbarNode)
        {
            var draggedNodes = e.Data.GetData(typeof(MultiSelectTreeview.DragDropNodes)) as
                MultiSelectTreeview.DragDropNodes;
            if (draggedNodes != null)
                foreach (TreeNode node in draggedNodes.TreeNodes)
                    if (node is CUIRibbonControlNode)
                    {
                        var rccNode = node as CUIRibbonControlNode;
                        if (rccNode.Control != null &&
                            !CUIQATToolbarNode.RibbonControlAllowedInToolbar(rccNode.Control.Id))
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }
        }

        base.OnDragOver(e);
    }
}
