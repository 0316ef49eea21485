/*
 * Shows a ribbon panel flyout as a tree node. The node's Tag holds a ToolbarFlyout, and its
 * children are built from the buttons of the ToolPanel that the flyout's ToolbarReference alias
 * points to. Context-menu handlers add panels, rows, flyouts and separators, rename the flyout,
 * and delete it from the ToolPanel held by the parent row. Drag-and-drop accepts menu macros only;
 * each dropped macro becomes a ToolbarButton in the referenced panel, after which the children are
 * rebuilt and the new node is found by its tag. Reorders and clones act on the referenced panel's
 * items, except that targets outside this node go to the parent.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using NodeOverMode = MultiSelectTreeview.MultiSelectTreeview.NodeOverMode;


namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// The CUIPanelFlyoutNode class represents a Ribbon panel flyout in the CUI tree view.
    /// </summary>
    class CUIPanelFlyoutNode : CUIContainerTreeNode
    {
        public CUIPanelFlyoutNode(ToolbarFlyout flyout, CustomizationSection cuiFile)
            : base(cuiFile, flyout, NodeTypes.PanelFlyout, TreeNodeImageIndex.TabletMenus, flyout.FlyoutName)
        { }


        /// <summary>
        /// Discards the child nodes and builds them again from the referenced ToolPanel.
        /// </summary>
        private void ToolPanel_Modified(object sender, EventArgs e)
        {
            rePopulateChildNodes();
        }

        internal ToolPanel ToolPanel
        {
            get
            {
                // The panel is looked up by alias on every access and is not cached, so it can be
                // null when no ToolPanel in the menu group has the flyout's alias.
                ToolbarFlyout flyout = Tag as ToolbarFlyout;
                return mCUIFile.MenuGroup.ToolPanels.FindToolPanelWithAlias(flyout.ToolbarReference);
            }			
        }

        /// <summary>
        /// This method will replace the r-click menu and add items specific to the 
        /// Ribbing Panel Flyout node.
        /// </summary>
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            // The first four entries are the node-specific actions; rename, delete, duplicate,
            // copy and paste come from shared helpers.
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(cm_NewPanel_Click));
            addEditMenuItem(cm, "CM_NewRow", new EventHandler(insertNewRow));
            addEditMenuItem(cm, "CM_NewFlyout", new EventHandler(insertNewFlyout));
            addEditMenuItem(cm, "CM_AddSeparator", new EventHandler(appendPanelItemSeparator));
            addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
        }

        /// <summary>
        /// r-click menu - append a Separator into the Ribbon Panel
        /// </summary>
        private void appendPanelItemSeparator(object sender, EventArgs e)
        {
            // A null insertion node is passed with this flyout as the target.
            addPanelItemSeparator(this, null);
        }

        /// <summary>
        /// Insert a new row through the parent row of this Flyout
        /// </summary>
        private void insertNewRow(object sender, EventArgs e)
        {
            (this.CUIParent as CUIPanelRowNode).insertNewRow(sender, e);
        }

        private void insertNewFlyout(object sender, EventArgs e)
        {
            // The new flyout is added to this node's parent, positioned relative to this node. A
            // null result means nothing was added, so there is nothing to reveal or edit.
            CUIPanelFlyoutNode n = addPanelFlyout(CUIParent, this);
            if (null != n)
            {
                n.EnsureVisible();
                startLabelEdit(n);
            }
        }
        protected override bool OnDeleteElement()
        {
            // Deletion works on the ToolPanel of the row node that contains this flyout, not on
            // the panel the flyout references.
            ToolPanel tp = Parent.Tag as ToolPanel; //Parent is a RowNode, which stores the ToolPanel.
            ToolbarFlyout flyout = this.Tag as ToolbarFlyout;

            // Returns false when the flyout is not in that row's item list, so nothing is removed.
            if (tp.ToolbarItems.Contains(flyout))
            {
                tp.ToolbarItems.Remove(flyout);
                return true;
            }
            else
                return false;
        }

        protected override void setNewName(string name)
        {
            (Tag as ToolbarFlyout).FlyoutName = name;
            // Renaming the flyout also renames its referenced panel, which keeps the two names the
            // same. The panel is skipped when no alias matches.
            if (ToolPanel != null)
            {
                ToolPanel.Name = name;
            }
        }

        internal override void UpdateLabel()
        {
            // Newlines in the flyout name become spaces, so a multi-line name fits on one tree
            // label.
            Text = Util.ReplaceNewLineWithSpace((Tag as ToolbarFlyout).FlyoutName);
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
            // Only menu macros may be dropped onto a flyout
            if (cmdList != null && cmdList.Count > 0)
            {
                // A single entry that is not a menu macro rejects the whole drag. A null or empty
                // list leaves the effect unchanged.
                foreach (CommandListEntry cle in cmdList)
                {
                    if (!cle.isMenuMacro)
                    {
                        effect = DragDropEffects.None;
                        return;
                    }
                }
            }
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode,
            NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // When this flyout is the first node in its parent and the drop lands on its top edge,
            // the parent handles the drop, with the mode changed to Bottom.
            if (Index == 0 && noMode == NodeOverMode.Top)
            {
                return parentHandleCommandListDrop(cle, insertionNode, NodeOverMode.Bottom, macroAction);
            }
            else
            {
                return commandListDrop(mCUIFile, ToolPanel, this, cle, insertionNode, noMode, macroAction);
            }
        }

        internal override TreeNodeCollection OnReorderingNodes(
                ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // Only a direct child of this node counts as a local target. Any other insertion node
            // goes to the parent's reordering.
            if (!Nodes.Contains(insertionNode))
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }
            else
            {
                return reOrderingNodes(this.ToolPanel.ToolbarItems, nodes, insertionNode, insertAfter);
            }
        }

        internal override object OnCloneNode(
            CUITreeNode sourceNode,
             CUITreeNode nodeOver,
             NodeOverMode noMode,
            ref MacroCloneAction mAction,
             ref ContainerCloneAction cAction)
        {
            CUIPanelItemNode itemNode = sourceNode as CUIPanelItemNode;
            CUIPanelItemSeparatorNode separatorNode = sourceNode as CUIPanelItemSeparatorNode;
            // The tag next to nodeOver marks where the clone goes; the flag is true unless the
            // drop is on the top edge.
            ToolbarItemBase insertToolbarItemBase = getInsertionNodeTag(nodeOver, noMode != NodeOverMode.Top) as ToolbarItemBase;

            CustomizationSection cuiSourceFile = sourceNode.CUIFile;
            CustomizationElement node = null;
            // Only ToolbarButton tags are cloned. Any other source leaves the result null.
            if (itemNode != null || separatorNode != null)
            {
                ToolbarButton button = itemNode.Tag as ToolbarButton;
                if (button != null)
                    node = ToolPanel.ToolbarItems.Clone(button, insertToolbarItemBase);
            }	
            return node;
        }

        /// <summary>
        /// Creates tree nodes for all the buttons within the ToolPanel
        /// this flyout references.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            // Only ToolbarButtons become child nodes. Separators get a separator node, and other
            // item types in the panel are not shown.
            foreach (object tbItemBase in ToolPanel.ToolbarItems)
            {
                ToolbarButton tbButton = tbItemBase as ToolbarButton;

                if (tbButton != null)
                {
                    CUITreeNode ctn;
                    if (tbButton.IsSeparator)
                        ctn = new CUIPanelItemSeparatorNode(tbButton, mCUIFile);
                    else                                       
                        ctn = new CUIPanelItemNode(tbButton, mCUIFile);
                    this.Nodes.Add(ctn);
                }
            }
        }

        private TreeNode commandListDrop(CustomizationSection cui, ToolPanel tp, CUITreeNode flyoutNode,
                    CommandListEntry cle, TreeNode insertionNode, NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // With no insertion node at all, the first child's tag is used instead, so the new
            // button goes in front of the existing ones.
            ToolbarItemBase insertToolbarItemBase = getInsertionNodeTag(insertionNode, noMode != NodeOverMode.Top) as ToolbarItemBase;
            if (insertToolbarItemBase == null && insertionNode == null)
            {
                insertToolbarItemBase = getFirstNodeTag(flyoutNode) as ToolbarItemBase;
            }
            MultiSelectTreeview mstv = flyoutNode.TreeView as MultiSelectTreeview;

            // Control entries add nothing, and null is returned.
            if (cle.Source == CommandList.kControl)
            {
                return null; // controls are not dropped into flyouts
            }
            else
            {
                // The macro is cloned into this customization file. A failed clone stops the drop.
                MenuMacro macro = cloneMenuMacro(cui, cle.MenuMacro);
                if (macro == null)
                    return null;
                // The button is built from the panel and the position of the insertion item. The
                // children are then rebuilt from the panel, and the node whose tag is the new
                // button is returned.
                int insertionIndex = tp.ToolbarItems.IndexOf(insertToolbarItemBase);
                ToolbarButton button = new ToolbarButton(macro.ElementID, null, tp, insertionIndex);
                flyoutNode.rePopulateChildNodes();
                return mstv.FindTreeNodeTag(button, flyoutNode.Nodes);
            }
        }

        internal CUIPanelRowNode ParentRowNode
        {
            get
            {
                CUITreeNode n = CUIParent;
                // Walks up through the CUI parents and returns the nearest row node, or null if
                // none is found.
                while (n != null)
                {
                    CUIPanelRowNode r = n as CUIPanelRowNode;
                    if (r != null)
                        return r;
                    n = n.CUIParent;
                }
                return null;
            }
        }

        internal CUIPanelNode ParentPanelNode
        {
            get
            {
                // Walks up through the CUI parents and returns the nearest panel node, or null if
                // none is found.
                CUITreeNode n = CUIParent;
                while (n != null)
                {
                    CUIPanelNode p = n as CUIPanelNode;
                    if (p != null)
                        return p;
                    n = n.CUIParent;
                }
                return null;
            }
        }
    }
}
