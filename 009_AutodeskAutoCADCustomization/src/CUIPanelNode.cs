/*
 * Shows a dashboard panel as a tree node whose children are row nodes built from the panel's upper
 * and lower tool panels, with one separator node between the two halves. PopulateChildNodes walks
 * each tool panel's toolbar items and starts a new row node at each row-break button. Lower-half
 * rows are numbered after the upper ones. Drag reordering edits the ToolbarItems lists and then
 * rebuilds the children from them, so the tree follows the item lists rather than being rearranged
 * directly. Workspace population mode moves every child into mHiddenItems, and
 * ExitPopulateWorkspaceMode must follow to put them back.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'CUIPanelNode' is unsupported on: 'ios', 'maccatalyst', 'tvos'

internal class CUIPanelNode : CUIContainerTreeNode
{
    /// <summary>
    /// Holds the child nodes detached by EnterPopulateWorkspaceMode until ExitPopulateWorkspaceMode
    /// re-adds them in the same order and empties the list.
    /// </summary>
    private ArrayList mHiddenItems = new ArrayList();

    /// <summary>
    /// The node's Tag is the panel, and the initial label is the panel name passed as literal text,
    /// not as a resource id.
    /// </summary>
    public CUIPanelNode(Panel panel, CustomizationSection cuiFile) :
        base(cuiFile, panel, NodeTypes.Panel, TreeNodeImageIndex.ESWDashboard, panel.Name.ToString(), false)
    {
    }

    internal Panel Panel => Tag as Panel;

    /// <summary>
    /// Returns the first separator child, which PopulateChildNodes places between the upper and
    /// lower rows; null before population or while the children are hidden for workspace
    /// population.
    /// </summary>
    internal CUIPanelSeparatorNode SeparatorNode
    {
        get
        {
            foreach (CUITreeNode node in Nodes)
                if (node is CUIPanelSeparatorNode)
                    return node as CUIPanelSeparatorNode;
            return null;
        }
    }

    public void EnterPopulateWorkspaceMode(Workspace ws)
    {
        foreach (TreeNode node in Nodes)
            mHiddenItems.Add(node);
        // After this the panel shows no children; SeparatorNode returns null until
        // ExitPopulateWorkspaceMode runs.
        Nodes.Clear();
    }

    public void ExitPopulateWorkspaceMode()
    {
        foreach (TreeNode node in mHiddenItems)
            Nodes.Add(node);
        mHiddenItems.Clear();
        // Once the children are back, this node's checkbox state is reset through MSTreeView.
        MSTreeView.SetCheckboxState(this, 0);
    }

    internal override void UpdateLabel()
    {
        // Multi-line panel names are shown on one tree line by replacing newlines with spaces.
        Text = Util.ReplaceNewLineWithSpace(Panel.Name);
    }

    internal override void PopulateChildNodes()
    {
        var panel = Tag as Panel;
        if (panel != null)
        {
            // The upper half's row count becomes the index offset for the lower half, so with 3
            // upper rows the lower half's rows are built with idxModifier 3.
            var rowCount = PopulateToolPanelNodes(panel.UpperToolPanel, this, 0, true);
            // The separator is added even when the lower tool panel is null, so every populated
            // panel has a SeparatorNode.
            createPanelSeparator();
            PopulateToolPanelNodes(panel.LowerToolPanel, this, rowCount, false);
        }
    }

    internal void createPanelSeparator()
    {
        Nodes.Add(new CUIPanelSeparatorNode(mCUIFile));
    }

    /// <summary>
    /// Appends row nodes for one tool panel and returns how many it made, or 0 when tp is null. A
    /// first row is created up front, so an empty tool panel still gives one empty row. A row-break
    /// button makes no node itself but sets newRow, and the next recognised item opens a new row;
    /// items [A, B, break, C] give row 1 with A and B and row 2 with C, and a trailing break adds
    /// no row. Items of any other type are skipped.
    /// </summary>
    internal int PopulateToolPanelNodes(ToolPanel tp, CUIPanelNode parent, int idxModifier, bool isUpperHalf)
    {
        var rowCount = 0;
        if (tp != null)
        {
            rowCount++;
            var rowNode = new CUIPanelRowNode(1, idxModifier, mCUIFile, tp, isUpperHalf);
            Nodes.Add(rowNode);
            var newRow = false;
            foreach (ToolbarItemBase item in tp.ToolbarItems)
            {
                var button = item as ToolbarButton;
                var control = item as ToolbarControl;
                var flyout = item as ToolbarFlyout;
                CUITreeNode node = null;
                if (button != null)
                {
                    if (button.IsRowBreak)
                        newRow = true;
                    else if (button.IsSeparator)
                        node = new CUIPanelItemSeparatorNode(button, mCUIFile);
                    else
                        node = new CUIPanelItemNode(button, mCUIFile);
                }
                else if (control != null)
                {
                    node = new CUIPanelControlNode(control, mCUIFile);
                }
                else if (flyout != null)
                {
                    node = new CUIPanelFlyoutNode(flyout, mCUIFile);
                    // A flyout whose toolbar reference is among its parent's aliases points back
                    // at the containing toolbar, so it is marked circular and its children are not
                    // populated.
                    flyout.IsCircular = false;
                    if (Array.IndexOf(((ToolbarItemBase)flyout).Parent.Aliases, flyout.ToolbarReference) < 0)
                        node.PopulateChildNodes();
                    else
                        flyout.IsCircular = true;
                }
                else
                {
                    continue;
                }

                // This check comes after the item's node is built, so a new row opens only when a
                // recognised item follows the break.
                if (newRow)
                {
                    rowCount++;
                    rowNode = new CUIPanelRowNode(rowCount, idxModifier, mCUIFile, tp, isUpperHalf);
                    Nodes.Add(rowNode);
                    newRow = false;
                }

                if (node != null)
                    rowNode.Nodes.Add(node);
            }
        }

        return rowCount;
    }

    protected override void setNewName(string name)
    {
        Panel.Name = name;
    }

    /// <summary>
    /// A name counts as taken when the sibling panel collection reports it not free; without a
    /// collection every name is accepted.
    /// </summary>
    protected override bool itemExist(string name)
    {
        var panels = Panel.Parent.Panels;
        if (panels == null)
            return false;
        return !panels.IsNameFree(name);
    }

    /// <summary>
    /// Deletion succeeds only when the parent is the panels node and its panel set still holds this
    /// panel; workspace references are removed before the panel itself.
    /// </summary>
    protected override bool OnDeleteElement()
    {
        var panelsNode = CUIParent as CUIPanelsNode;
        if (panelsNode == null)
            return false;
        if (panelsNode.PanelSet.Panels.Contains(Panel))
        {
            removeFromWorkspaces(Panel);
            panelsNode.PanelSet.Panels.Remove(Panel);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Dropping onto another panel node reorders panels through the parent. Otherwise the items of
    /// the dragged row nodes move into a target tool panel, and the children are rebuilt. Nothing
    /// moves when the node at the insertion point is one of the dragged nodes.
    /// </summary>
    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
        if (insertionNode.GetType() == GetType())
            return parentHandleReordering(nodes, insertionNode, insertAfter);

        var targetNode = CUITreeNode.getInsertionNode(insertionNode, insertAfter);
        if (targetNode == null || !nodes.Contains(targetNode))
        {
            ToolPanel targetPanel;
            var upperPanel = Panel.UpperToolPanel;
            var lowerPanel = Panel.LowerToolPanel;
            var targetRow = targetNode as CUIPanelRowNode;
            if (targetRow == null)
            {
                // Without a target row, dropping after picks the lower half and dropping before
                // picks the upper half; a missing lower tool panel is created and attached to the
                // panel at the Lower position.
                targetPanel = insertAfter ? lowerPanel : upperPanel;
                if (targetPanel == null)
                {
                    targetPanel = new ToolPanel(mCUIFile.MenuGroup);
                    new ToolPanelRef(targetPanel, Panel, PanelPosition.Lower);
                    lowerPanel = targetPanel;
                }
            }
            else
            {
                targetPanel = targetRow.ToolPanel;
            }

            // A row-break button is constructed for each non-empty half before the move; any row
            // break left as the last item of either half is removed after the insert.
            ToolbarButton rowBreak;
            if (upperPanel.ToolbarItems.Count > 0)
            {
                rowBreak = new ToolbarButton(upperPanel);
                rowBreak.IsRowBreak = true;
            }

            if (lowerPanel != null && lowerPanel.ToolbarItems.Count > 0)
            {
                rowBreak = new ToolbarButton(lowerPanel);
                rowBreak.IsRowBreak = true;
            }

            var items = new ArrayList();
            int insertIndex;
            foreach (var node in nodes)
                if (node is CUIPanelRowNode)
                {
                    var rowNode = node as CUIPanelRowNode;
                    items.AddRange(rowNode.CUIElements);
                    // Each moved row above the target row in the same tool panel lowers the
                    // target's index by one, so the row start found below matches the list after
                    // removal; dragging row 1 onto row 3 makes the target row 2.
                    if (targetRow != null && rowNode.ToolPanel == targetPanel &&
                        rowNode.RowIndex < targetRow.RowIndex)
                        targetRow.UpdateIndex(-1, true);
                }

            // Each item is taken out of whichever half holds it before being inserted into the
            // target.
            foreach (ToolbarItemBase item in items)
            {
                if (upperPanel.ToolbarItems.Contains(item))
                    upperPanel.ToolbarItems.Remove(item);
                else if (lowerPanel != null && lowerPanel.ToolbarItems.Contains(item))
                    lowerPanel.ToolbarItems.Remove(item);
            }

            // Dropping on the separator or past the last node appends to the target tool panel;
            // otherwise items go at the start of the target row.
            if (targetNode == null || targetNode is CUIPanelSeparatorNode)
                insertIndex = targetPanel.ToolbarItems.Count;
            else
                insertIndex = targetPanel.indexOfRowStart(targetRow.RowIndex);

            // The index is incremented after each insert, so the items keep the order in which
            // they were gathered.
            foreach (ToolbarItemBase item in items)
                targetPanel.ToolbarItems.Insert(insertIndex++, item);

            if (upperPanel.ToolbarItems.Count > 0)
            {
                rowBreak = upperPanel.ToolbarItems[upperPanel.ToolbarItems.Count - 1] as ToolbarButton;
                if (rowBreak != null && rowBreak.IsRowBreak)
                    upperPanel.ToolbarItems.Remove(rowBreak);
            }

            if (lowerPanel != null && lowerPanel.ToolbarItems.Count > 0)
            {
                rowBreak = lowerPanel.ToolbarItems[lowerPanel.ToolbarItems.Count - 1] as ToolbarButton;
                if (rowBreak != null && rowBreak.IsRowBreak)
                    lowerPanel.ToolbarItems.Remove(rowBreak);
            }

            // Children are rebuilt from the edited lists, and the upper tool panel is flagged as
            // modified.
            rePopulateChildNodes();
            upperPanel.SetIsModified();
        }

        return Nodes;
    }

    internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
    {
    }

    internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode nodeOver,
        MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
    {
        Expand();
        // Over the bottom the last child is used; otherwise the node just above the separator,
        // which is the last upper row.
        var node = noMode == MultiSelectTreeview.NodeOverMode.Bottom ? LastNode : SeparatorNode.PrevNode;
        if (node is CUIPanelSeparatorNode)
            node = node.PrevNode;
        var rowNode = node as CUIPanelRowNode;
        if (rowNode == null)
            return null;
        // The drop is handed to the chosen row as a middle drop; null is returned when no row was
        // found.
        return rowNode.OnCommandListDrop(cle, node, MultiSelectTreeview.NodeOverMode.Middle, macroAction);
    }

    /// <summary>
    /// Copies the items of a dragged row or toolbar into a row of this panel and returns the last
    /// clone, or null. Over a child (but not the top half of the first child) a new row is inserted
    /// after the row or separator there and becomes the target; elsewhere a new first row is added
    /// to the upper tool panel.
    /// </summary>
    internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
        MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
    {
        object clone = null;
        var sourceRow = sourceNode as CUIPanelRowNode;
        var sourceToolbar = sourceNode as CUIToolbarNode;
        CUIPanelRowNode targetRow;
        if (Nodes.Contains(nodeOver) &&
            (noMode != MultiSelectTreeview.NodeOverMode.Top || nodeOver.PrevNode != null))
        {
            TreeNode node = noMode != MultiSelectTreeview.NodeOverMode.Top ? nodeOver : nodeOver.PrevNode;
            var rowNode = node as CUIPanelRowNode;
            var separatorNode = node as CUIPanelSeparatorNode;
            if (rowNode != null)
            {
                rowNode.insertNewRow(null, null);
                targetRow = rowNode.NextNode as CUIPanelRowNode;
            }
            else if (separatorNode != null)
            {
                separatorNode.appendNewRow(null, null);
                targetRow = SeparatorNode.NextNode as CUIPanelRowNode;
            }
            else
            {
                return null;
            }
        }
        else
        {
            targetRow = addPanelRow(Panel.UpperToolPanel, this, 0, true, 0);
        }

        // Clones go before the row break that ends the target row, or are appended when that index
        // is past the end of the list.
        var breakIndex = targetRow.ToolPanel.indexOfRowBreak(targetRow.RowIndex);
        ToolbarItemBase insertBefore = breakIndex >= targetRow.ToolPanel.ToolbarItems.Count
            ? null
            : targetRow.ToolPanel.ToolbarItems[breakIndex];
        if (sourceRow != null)
        {
            foreach (ToolbarItemBase item in sourceRow.CUIElements)
            {
                var button = item as ToolbarButton;
                // Row breaks of the source row are not copied, so all cloned items stay in the one
                // target row.
                if (button == null || !button.IsRowBreak)
                    clone = targetRow.ToolPanel.ToolbarItems.Clone(item, insertBefore);
            }
        }
        else if (sourceToolbar != null)
        {
            foreach (ToolbarItemBase item in sourceToolbar.Toolbar.ToolbarItems)
                clone = targetRow.ToolPanel.ToolbarItems.Clone(item, insertBefore);
        }

        return clone;
    }

    protected override void addContextMenuItems(ContextMenuStrip cm)
    {
        addEditMenuItem(cm, "CM_CopyToRibbonPanels", cm_CopyToRibbonPanels_Click);
        addMenuItem(cm, "CM_Delete", cm_Remove_Click, IsEditEnable);
    }

    internal override void cm_Paste_Click(object sender, EventArgs e)
    {
        // With no copied items nothing is pasted; the flag passed to DoPaste is true only when the
        // first copied item is a panel node.
        if (MainForm.mainTab.mCopiedItems.Count == 0)
            return;
        if (MainForm.mainTab.mCopiedItems[0] is CUIPanelNode)
        {
            DoPaste(sender, e, true);
            return;
        }

        DoPaste(sender, e, false);
    }

    private void appendNewRow(object sender, EventArgs e)
    {
        var toolPanel = (Tag as Panel).UpperToolPanel;
        addPanelRow(toolPanel, this, 0, true, 0);
    }

    /// <summary>
    /// Applies modifier to every row that follows firstnode, passing whether it counts as upper
    /// half. The half flag turns false only at a separator reached after firstnode has been seen.
    /// Every non-separator child is cast to a row node.
    /// </summary>
    internal void UpdateRowIndex(CUIPanelRowNode firstnode, int modifier)
    {
        var found = false;
        var isUpperHalf = true;
        foreach (CUITreeNode node in Nodes)
        {
            if (node is CUIPanelSeparatorNode)
            {
                if (found)
                    isUpperHalf = false;
            }
            else if (!found)
            {
                if (node == firstnode)
                    found = true;
            }
            else
            {
                ((CUIPanelRowNode)node).UpdateIndex(modifier, isUpperHalf);
            }
        }
    }
}
