using System;
using System.Collections;
using System.Windows.Forms;
using NodeOverMode = MultiSelectTreeview.MultiSelectTreeview.NodeOverMode;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// The CUIPanelRowNode class will represent a Ribbon Panel Row in the CUI Tree view
    /// </summary>
    class CUIPanelRowNode : CUIContainerTreeNode
    {
        /// <summary>
        /// One-based number of the row within the ToolPanel; PopulateChildNodes starts counting
        /// rows at 1 and compares against it.
        /// </summary>
        private int m_rowIndex;
        /// <summary>
        /// Offset added only to the displayed row number, so lower-panel rows can continue the
        /// numbering after the upper panel's rows.
        /// </summary>
        private int m_modifier;
        private bool m_isInUpper = true;

        public CUIPanelRowNode(int rowidx, int modifier, CustomizationSection cuiFile, ToolPanel tp, bool upperOrLower)
            : base(cuiFile, tp, NodeTypes.PanelRow, TreeNodeImageIndex.TabletMenus)
        {
            m_rowIndex = rowidx;
            m_modifier = modifier;
            m_isInUpper = upperOrLower;
            // The label depends on both m_rowIndex and m_modifier, so it is set once both are
            // stored.
            UpdateLabel();
        }


        private void ToolPanel_Modified(object sender, EventArgs e)
        {
            rePopulateChildNodes();
        }

        internal ToolPanel ToolPanel
        {
            get
            {
                return Tag as ToolPanel; 
            }
        }

        internal override void UpdateLabel()
        {
            string strRow = LocalResources.GetString("TV_Row");
            // Example: row index 2 with modifier 3 is shown as row 5.
            this.Text = string.Format(strRow, m_rowIndex + m_modifier);
        }

        /// <summary>
        /// Creates tree nodes for all the toolbar items within the row
        /// that this node represents.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            ToolPanel tp = Tag as ToolPanel;

            if (tp == null)
                return;
            
            
            ToolbarItemCollection tbCollection = tp.ToolbarItems;
            // Rows are counted from 1 so that the first row needs no preceding row break.
            int rowCount = 1; // Num of Row. It should less than the ToolPanel.Rows. 

            //find all the toolbar items of this specific row using the rowCount and
            //the indexOfRowBreak.
            foreach (ToolbarItemBase tbItemBase in tbCollection)
            {

                ToolbarButton tbButton = tbItemBase as ToolbarButton;

                // Items before the wanted row are skipped; each row break passed moves the count
                // on by one row.
                if (rowCount < m_rowIndex)
                {
                    if (tbButton != null && tbButton.IsRowBreak)
                    {
                        rowCount += 1; //new row
                        continue;
                    }
                }
                else
                {
                    
                    ToolbarControl tbControl = tbItemBase as ToolbarControl;
                    ToolbarFlyout tbFlyout = tbItemBase as ToolbarFlyout;

                    CUITreeNode ctn = null;
                    
                    if (ctn == null)
                    {
                        
                        if (tbButton != null)
                        {
                            // A row break ends this row, so nothing after it belongs to this node.
                            if (tbButton.IsRowBreak) // we're done with the current row.
                                return;
                            if (tbButton.IsSeparator)
                                ctn = new CUIPanelItemSeparatorNode(tbButton, mCUIFile);
                            else
                                ctn = new CUIPanelItemNode(tbButton, mCUIFile);
                        }
                        else if (tbControl != null)
                            ctn = new CUIPanelControlNode(tbControl, mCUIFile);
                        else if (tbFlyout != null)
                        {
                            ctn = new CUIPanelFlyoutNode(tbFlyout, mCUIFile);

                            // The circular flag is reset first so a flyout that no longer refers
                            // back to its own panel is not left marked.
                            tbFlyout.IsCircular = false;
                            this.Nodes.Add(ctn);
                            
                            // Don't populate the child nodes when the Flyout is a circular reference
                            if (Array.IndexOf(tbFlyout.Parent.Aliases, tbFlyout.ToolbarReference) < 0)
                            {
                                ctn.PopulateChildNodes();
                                
                            }
                            else
                            {
                                tbFlyout.IsCircular = true;
                            }
                            // The flyout node was already added above, so it must not be added a
                            // second time.
                            continue; // skip the below Node.Add()
                        }
                    }   

                    if(ctn != null)
                        this.Nodes.Add(ctn);
                }
            } 
        }
        protected override bool OnDeleteElement()
        {
            CUIPanelNode parentNode = Parent as CUIPanelNode;
            // With a single row, removing the row would leave the panel empty, so the upper and
            // lower panels are handled differently.
            if (ToolPanel.Rows <= 1)
            {
                if (ToolPanel == parentNode.Panel.UpperToolPanel)
                {
                    // We own the last panel row in an Upper Ribbon Panel
                    // Clear all the toolbar items we own with this panel Ref.

                    MainForm.ShowMessageBox(LocalResources.GetString("MSG_Delete_OnlyOne_PanelRow"),
                            System.Windows.Forms.MessageBoxButtons.OK);

                    // The upper panel must keep its row, so only its items are emptied and the
                    // node stays in place.
                    ToolPanel.ToolbarItems.Clear();

                    CUIParent.rePopulateChildNodes(); // re-populate all of our parent's child nodes (us included)
                    // False tells the caller not to remove this node, since the row itself still
                    // exists.
                    return false;
                }
                else if (ToolPanel == parentNode.Panel.LowerToolPanel)
                {
                    // We own the lower toolbar panel Ref.
                    // Since there's only one Row in the Toolbar Panel, just get rid of the Lower Panel
                    parentNode.Panel.LowerPanel = null;
                    // A lower panel with a single row is dropped as a whole.
                    return true;
                }
                // A ToolPanel that is neither the upper nor the lower panel is left untouched.
                return false;
            }
            else
            {
                int rows = ToolPanel.Rows;

                ToolbarItemCollection tbItems = ToolPanel.ToolbarItems;
                // The list is copied to an array first, because CUIElements reads from tbItems
                // while items are being removed from it.
                foreach (ToolbarItemBase tbItemBase in CUIElements.ToArray())
                {
                    tbItems.Remove(tbItemBase);
                }

                // Deleting the last row can leave a trailing row break with no row after it, so
                // that break is removed.
                if (m_rowIndex == rows)
                {
                    ToolbarButton lastButton = tbItems[tbItems.Count - 1] as ToolbarButton;
                    if (lastButton != null && lastButton.IsRowBreak)
                    {
                        tbItems.RemoveAt(tbItems.Count - 1);
                    }
                }

                // The rows after this one are renumbered down by one.
                parentNode.UpdateRowIndex(this, -1);
                return true;
            }
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode nodeOver,
            NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // Dropping on the row itself is treated as dropping after its last item.
            if (nodeOver == this)
                nodeOver = this.LastNode;

            return commandListDrop(mCUIFile, ToolPanel, this, cle, nodeOver, noMode, macroAction);
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
        }
        

        /// <summary>
        /// Reorders the dragged nodes within this row's ToolPanel, or lets the parent
        /// handle the reordering when they are dropped onto another row.
        /// </summary>
        /// <param name="nodes">nodes being dragged onto this one</param>
        /// <param name="insertionNode">The element the node(s) is being dragged over onto.</param>
        /// <param name="insertAfter">true if the node should be inserted after the insertion element node, false otherwise</param>
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // A row dropped on another row reorders rows, which is the parent panel's job;
            // anything else reorders items inside this ToolPanel.
            if (insertionNode.GetType() == this.GetType())
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }
            else
            {
                return reOrderingNodes(ToolPanel.ToolbarItems, nodes, insertionNode, insertAfter);
            }
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, 
            CUITreeNode nodeOver, 
            NodeOverMode noMode, 
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
        {
            CUIPanelFlyoutNode  flyoutNode = sourceNode as CUIPanelFlyoutNode;
            CUIPanelItemNode    itemNode = sourceNode as CUIPanelItemNode;
            CUIPanelControlNode controlNode = sourceNode as CUIPanelControlNode;
            CUIPanelRowNode     rowNode = sourceNode as CUIPanelRowNode;
            CUIPanelItemSeparatorNode separatorNode = sourceNode as CUIPanelItemSeparatorNode;
            CUIToolbarNode      toolBarNode = sourceNode as CUIToolbarNode;
            int                 index;
            ToolbarItemBase     insertToolbarItemBase;

            if (nodeOver is CUIPanelRowNode)
            {
                // a row node gets its insertion point from the row breaks around it.
                CUIPanelRowNode empty = nodeOver as CUIPanelRowNode;
                // Dropping below a row inserts at that row's break; dropping on top inserts at the
                // break of the row before it.
                index = (noMode != NodeOverMode.Top ? empty.ToolPanel.indexOfRowBreak(empty.RowIndex) : empty.ToolPanel.indexOfRowBreak(empty.RowIndex - 1));
                // An index at or past the end of the item list means append, shown by a null
                // insertion item.
                insertToolbarItemBase = (index < empty.ToolPanel.ToolbarItems.Count) ?
                    empty.ToolPanel.ToolbarItems[index] : null;

            }
            else
            {
                insertToolbarItemBase = getInsertionNodeTag(nodeOver, noMode != NodeOverMode.Top) as ToolbarItemBase;
                if (insertToolbarItemBase == null)//nodeOver is row node itself, that's why tag missed.
                {
                    // With no tag, the insertion point falls back to the end of this row.
                    index = ToolPanel.indexOfRowBreak(RowIndex);
                    insertToolbarItemBase = (index < ToolPanel.ToolbarItems.Count) ?
                        ToolPanel.ToolbarItems[index] : null;
                }
            }

            CustomizationSection cuiSourceFile = sourceNode.CUIFile;
            CustomizationElement node = null;
            if (toolBarNode != null)
            {
                CUIPanelFlyoutNode flyouttempNode;

                // "Clone" a ToolBar node - this is not a "common" object, since the ToolBar only
                // exists in ribbing panels and panel rows. [We create a Flyout to hold the toolbar]
                flyouttempNode = addPanelFlyout(this, nodeOver);
                if (flyouttempNode == null)
                    return null;

                ToolbarFlyout flyout = flyouttempNode.Tag as ToolbarFlyout;

                // Flyouts reference ToolPanels using aliases - use these aliases to find a ToolPanel
                // that can be used for cloning.
                ToolPanel flyoutToolPanel = mCUIFile.MenuGroup.ToolPanels.FindToolPanelWithAlias(flyout.ToolbarReference);
                if (flyoutToolPanel == null)
                    return null;

                // Clone all buttons - toolbars should only contain buttons, no controls or flyouts
                foreach (ToolbarItemBase tbItemBase in toolBarNode.Toolbar.ToolbarItems)
                {
                    if (tbItemBase is ToolbarButton)
                    {
                        flyoutToolPanel.ToolbarItems.Clone(tbItemBase, null);
                    }
                }
                node = flyout;
            }	
            if (flyoutNode != null)
            {
                // Flyouts contain other Flyouts - that's how they are structured, so get the tag, and clone
                ToolbarFlyout flyout = flyoutNode.Tag as ToolbarFlyout;
                node = ToolPanel.ToolbarItems.Clone(flyout, insertToolbarItemBase);
            }
            else if (controlNode != null)
            {
                ToolbarControl control = controlNode.Tag as ToolbarControl;
                node = ToolPanel.ToolbarItems.Clone(control, insertToolbarItemBase);
            }
            else if (itemNode != null || separatorNode != null)
            {
                ToolbarButton button = itemNode.Tag as ToolbarButton;
                node = ToolPanel.ToolbarItems.Clone(button, insertToolbarItemBase);
            }
            else if (rowNode != null)
            {
                ToolPanel newTP = new ToolPanel(mCUIFile.MenuGroup, true);
                foreach (ToolbarItemBase tbItemBase in rowNode.CUIElements)
                {
                    // Row breaks are skipped so the copied row becomes a single row inside the new
                    // flyout's ToolPanel.
                    if ((tbItemBase is ToolbarButton) && !((ToolbarButton)tbItemBase).IsRowBreak)
                        newTP.ToolbarItems.Clone(tbItemBase, null);
                }
                index = ToolPanel.ToolbarItems.IndexOf(insertToolbarItemBase);
                // The new flyout refers to the new ToolPanel through its first alias and is placed
                // at the insertion item's index in this panel.
                node = new ToolbarFlyout(newTP.Name, null, mCUIFile.MenuGroupName, newTP.Aliases[0], ToolPanel, index);
            }
            return node;
        }
        
        /// <summary>
        /// This method will replace the r-click menu and add items specific to the 
        /// Ribbing Panel row node.
        /// </summary>
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            // New Row
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(cm_NewPanel_Click));
            addEditMenuItem(cm, "CM_NewRow", new EventHandler(insertNewRow));
            addEditMenuItem(cm, "CM_NewFlyout", new EventHandler(insertNewFlyout));
            addEditMenuItem(cm, "CM_AddSeparator", new EventHandler(insertPanelItemSeparator));
            addContextMenuRenameDelete(cm, null, new EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
        }
        /// <summary>
        /// r-click menu - insert a Separator into the Ribbon Panel
        /// </summary>
        private void insertPanelItemSeparator(object sender, EventArgs e)
        {
            addPanelItemSeparator(this, null);
        }
        /// <summary>
        /// Inserts a new row before this one.
        /// </summary>
        internal void insertNewRow(object sender, EventArgs e)
        {
            // The new row takes this row's displayed position, so it goes before this row.
            int index = m_rowIndex + m_modifier;

            addPanelRow(ToolPanel, (this.Parent as CUIPanelNode), index, IsInUpperPanel, m_modifier);
        }

        private void insertNewFlyout(object sender, EventArgs e)
        {
            CUIPanelFlyoutNode n = addPanelFlyout(this, LastNode);
            if (n != null)
            {
                n.EnsureVisible();
                startLabelEdit(n);
            }
        }

        /// <summary>
        /// Get the row index of this RowNode.
        /// </summary>
        internal int RowIndex
        {
            get { return m_rowIndex; }
        }

        /// <summary>
        /// The current node is in Upper Panel or Lower Panel?
        /// </summary>
        internal bool IsInUpperPanel
        {
            get { return m_isInUpper; }
        }

        /// <summary>
        /// Update the Index when there is a row deleted.
        /// </summary>
        /// <param name="modifier">How much of the number of row has been changed</param>
        /// <param name="isIndexChanged">Any row changed its Index</param>
        internal void UpdateIndex(int modifier, bool isIndexChanged)
        {
            // When this row's own position shifts, the index changes; otherwise only the displayed
            // offset changes.
            if (isIndexChanged) m_rowIndex += modifier;
            else m_modifier += modifier;

            UpdateLabel();
        }

        /// <summary>
        /// Get all the ItemBase in this RowNode.
        /// </summary>
        internal ArrayList CUIElements
        {
            get
            {
                ArrayList cuiElements = new ArrayList();
                // Collects items from the row's start through its row break, so the break is
                // included; the count check stops at the end for a last row with no break.
                for (int n = this.ToolPanel.indexOfRowStart(
                    m_rowIndex);
                    n <= this.ToolPanel.indexOfRowBreak(m_rowIndex)
                         && n < ToolPanel.ToolbarItems.Count; n++)
                {
                    cuiElements.Add(ToolPanel.ToolbarItems[n]);
                }
                return cuiElements;
            }
        }

        internal CUIPanelNode ParentPanelNode
        {
            get
            {
                // This throws InvalidCastException if the parent is not a CUIPanelNode.
                return (CUIPanelNode)CUIParent;
            }
        }

        internal static TreeNode commandListDrop(CustomizationSection cui, ToolPanel tp, CUITreeNode parentNode,
            CommandListEntry cle, TreeNode insertionNode, NodeOverMode noMode, MacroCloneAction macroAction)
        {
            ToolbarItemBase insertToolbarItemBase = getInsertionNodeTag(insertionNode, noMode != NodeOverMode.Top) as ToolbarItemBase;
            if (insertToolbarItemBase == null && insertionNode == null)
            {
                insertToolbarItemBase = getFirstNodeTag(parentNode) as ToolbarItemBase;
            }
            CUIPanelRowNode curNode = parentNode as CUIPanelRowNode;
            // Without an insertion item, the new entry goes at the end of the row, at its row
            // break.
            int insertionIndex = insertToolbarItemBase != null ?
                tp.ToolbarItems.IndexOf(insertToolbarItemBase) : tp.indexOfRowBreak(curNode.RowIndex);
            MultiSelectTreeview mstv = parentNode.TreeView as MultiSelectTreeview;

            if (cle.Source == CommandList.kControl)
            {
                // For control entries, the Uid holds a ControlType name; Enum.Parse throws if it
                // does not match one.
                ControlType conType = (ControlType)Enum.Parse(typeof(ControlType), cle.Uid, false);

                ToolbarControl control = new ToolbarControl(conType, tp, insertionIndex);
                TreeNode controlTN = new CUIPanelControlNode(control, cui);
                // The tree node is inserted at the same index as the item in the ToolPanel.
                parentNode.Nodes.Insert(insertionIndex, controlTN);
                return mstv.FindTreeNodeTag(control, parentNode.Nodes);
            }
            else
            {
                MenuMacro macro = cloneMenuMacro(cui, cle.MenuMacro);
                if (macro == null)
                    return null;

                ToolbarButton button = new ToolbarButton(macro.ElementID, null, tp, insertionIndex);
                TreeNode buttonTN = new CUIPanelItemNode(button, cui);
                parentNode.Nodes.Insert(insertionIndex, buttonTN);
                return mstv.FindTreeNodeTag(button, parentNode.Nodes);
            }
        }
    }
}
