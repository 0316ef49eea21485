/*
 * Shows one ribbon tab definition of a CUI, with the RibbonTabSource kept in Tag. Its children are
 * panel-reference nodes built from TabSource.Items. EnterPopulateWorkspaceMode moves the children
 * into mHiddenPanels and sets this node's check state from a workspace's tab references.
 * ExitPopulateWorkspaceMode puts the children back, so the two calls come in pairs. Dropping a
 * panel or a panel reference creates a new RibbonPanelSourceReference in TabSource.Items. In
 * Preserve mode the panel source is first copied into this CUI. Reordering, cloning and deleting
 * all edit the underlying ribbon data.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRibbonTabSourceNode : CUIRibbonContainerTreeNode
    {
        /// <summary>
        /// CreateNewRibbonTab sets this flag on a new tab so that the first rename also overwrites
        /// TabSource.Text. setNewName clears it after that one use.
        /// </summary>
        internal bool mUpdateTitleToo;
        public CUIRibbonTabSourceNode(RibbonTabSource tabSource, CustomizationSection cuiFile)
             :
            base(cuiFile, tabSource, NodeTypes.RibbonTab, TreeNodeImageIndex.RibbonTab, null, true)
        {
            UpdateLabel();
        }

        /// <summary>
        /// Holds the panel-reference children while the node is in populate-workspace mode. They
        /// are restored in the same order they were removed.
        /// </summary>
        System.Collections.ArrayList mHiddenPanels = new System.Collections.ArrayList();

        public void EnterPopulateWorkspaceMode(Workspace ws)
        {
            // Clean up the existing (if any) collection
            foreach (TreeNode node in this.Nodes)
            {
                // The children are saved before Nodes.Clear detaches them.
                // ExitPopulateWorkspaceMode adds them back later.
                mHiddenPanels.Add(node);
            }
            this.Nodes.Clear();
            // Each tab reference in the workspace can change this node's check state.
            foreach (WSRibbonTabSourceReference tabRef in ws.WorkspaceRibbonRoot.WorkspaceTabs)
            {
                // References whose TabSource did not resolve are skipped. A match on both menu
                // group and tab id, compared ordinally, sets Checked. If those do not match, the
                // reference's display text is compared with this tab's Text. That display text is
                // Text, or Name when Text is empty. On a text match, the node is marked Required,
                // but only when the workspace belongs to a different CUI.
                if (tabRef != null && tabRef.TabSource != null)
                {
                    // We need to case-sensitively check this
                    if (string.CompareOrdinal(tabRef.MenuGroup, TabSource.MenuGroup.Name) == 0 &&
                        string.CompareOrdinal(tabRef.TabId, TabSource.ElementID) == 0)
                        MSTreeView.SetCheckState(this, MultiSelectTreeview.TreeNodeCheckState.Checked, true);
                    else if ((!string.IsNullOrEmpty(tabRef.TabSource.Text) ? tabRef.TabSource.Text : tabRef.TabSource.Name) == TabSource.Text)
                    {
                        // Also, if this tab is from another CUI
                        if (this.CUIFile != ws.CustomizationSection)
                            MSTreeView.SetCheckState(this, MultiSelectTreeview.TreeNodeCheckState.Required, false);
                    }
                }
            }
        }

        internal RibbonTabSource TabSource
        {
            get
            {
                return Tag as RibbonTabSource;
            }
        }

        internal override void UpdateLabel()
        {
            if (TabSource == null)
                return;

            // The label prefers Name and falls back to Text, the same rule the other tab nodes
            // use.
            Text = Util.ReplaceNewLineWithSpace(string.IsNullOrEmpty(TabSource.Name) ? TabSource.Text : TabSource.Name);
        }

        public void ExitPopulateWorkspaceMode()
        {
            // Restores the children that EnterPopulateWorkspaceMode removed, then clears the list
            // so a later call starts empty.
            foreach (TreeNode node in mHiddenPanels)
            {
                this.Nodes.Add(node);
            }

            mHiddenPanels.Clear();

            // Removes the check box state that workspace mode set.
            MSTreeView.SetCheckboxState(this, MultiSelectTreeview.TreeNodeCheckState.None);
        }
        internal override void PopulateChildNodes()
        {
            if (TabSource == null)
                return;

            // Builds one CUIRibbonPanelSourceReferenceNode per entry in TabSource.Items, in item
            // order.
            foreach (RibbonPanelSourceReference source in TabSource.Items)
            {
                CUIRibbonPanelSourceReferenceNode node = new CUIRibbonPanelSourceReferenceNode(source, mCUIFile);
                this.Nodes.Add(node);
            }
        }

        protected override void setNewName(string name)
        {
            if (TabSource == null)
                return ;

            // A rename always sets Name. Text changes too only on the first rename of a newly
            // created tab.
            TabSource.Name = name;

            if (mUpdateTitleToo)
            {
                TabSource.Text = name;
                mUpdateTitleToo = false;
            }
        }

        internal override void cm_Paste_Click(object sender, EventArgs e)
        {
            DoPaste(sender, e, true);
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            if (sourceNode == null)
                return null;

            // When a tab is dropped onto a tab, the parent handles it, because tabs are siblings,
            // not children.
            if (sourceNode is CUIRibbonTabSourceNode)
            {
                return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
            }

            RibbonPanelSourceReference panelRef = null;
            RibbonPanelSource panelSource = null;

            if (sourceNode is CUIRibbonPanelSourceReferenceNode)
            {
                // The new reference copies the dragged one and keeps its PanelId. The panel source
                // is looked up in the dragged reference's own menu group so it can be copied if
                // needed.
                RibbonPanelSourceReference sourcePanelReference = (sourceNode as CUIRibbonPanelSourceReferenceNode).PanelSourceReference;
                if (sourcePanelReference == null)
                    return null;

                panelRef = new RibbonPanelSourceReference(TabSource);
                panelRef.CopyFrom(sourcePanelReference);
                string sPanelId = sourcePanelReference.PanelId;
                if (!string.IsNullOrEmpty(sPanelId) && sourcePanelReference.MenuGroup != null)
                    panelSource = sourcePanelReference.MenuGroup.RibbonRoot.FindPanel(sPanelId);
            }
            else if (sourceNode is CUIRibbonPanelSourceNode)
            {
                CUIRibbonPanelSourceNode source = sourceNode as CUIRibbonPanelSourceNode;
                if (source.PanelSource == null)
                    return null;

                // A dragged panel source becomes a reference to that panel's ElementID.
                panelRef = new RibbonPanelSourceReference(TabSource);
                panelRef.PanelId = source.PanelSource.ElementID; 

                panelSource = source.PanelSource;
            }
            else
                return null;

            // If we are required to clone this, and this is not already
            // resolved, let us clone the panel first
            if (cAction == ContainerCloneAction.Preserve && panelSource != null)
            {
                // In Preserve mode a copy is used instead of a reference into another CUI. A panel
                // in this CUI that already carries one of the source's aliases is reused, and the
                // first alias that matches wins.
                RibbonPanelSource newPanel = null;

                // If we have an alias, first se if the panel by that id exists
                foreach (string alias in panelSource.Aliases)
                {
                    newPanel = CUIFile.MenuGroup.RibbonRoot.FindPanelWithAlias(alias);
                    if (newPanel != null)
                        break;
                }
                // This is passed by ref to Clone.
                ContainerCloneAction cac = ContainerCloneAction.Copy;
                // Clone runs only when no alias matched.
                if (newPanel == null)
                    newPanel = CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources.Clone(panelSource, null, ref cac) as RibbonPanelSource;

                if (newPanel != null)
                {
                    // The reference is pointed at the reused or copied panel. If Clone returns
                    // null, it keeps the original PanelId.
                    panelRef.PanelId = newPanel.ElementID;
                }
            }

            CUIRibbonPanelSourceReferenceNode nodeReferencedToAdd = null;

            CUIRibbonPanelSourceReferenceNode referenceNodeOn = nodeOver as CUIRibbonPanelSourceReferenceNode;
            // When the drop lands on a panel reference, the new reference goes in just before it
            // in Items; noMode is not consulted. Any other target appends to the end.
            if (referenceNodeOn != null && referenceNodeOn.PanelSourceReference != null)
            {
                int insertAt = TabSource.Items.IndexOf(referenceNodeOn.PanelSourceReference);
                TabSource.Items.Insert(insertAt, panelRef);
            }
            else
                TabSource.Items.Add(panelRef);

            // The child node is appended to Nodes whichever position the reference took in Items.
            nodeReferencedToAdd = new CUIRibbonPanelSourceReferenceNode(panelRef, mCUIFile);
            this.Nodes.Add(nodeReferencedToAdd);
            Ribbon.SetIsModified();
            // Returns the new RibbonPanelSourceReference held in the node's Tag.
            return nodeReferencedToAdd.Tag;
        }
        
        private bool HasPanel(string sId)
        {
            // Every child is cast to a panel-reference node. PanelId is compared ordinally, so the
            // match is case-sensitive.
            foreach (CUIRibbonPanelSourceReferenceNode node in this.Nodes)
            {
                if (string.CompareOrdinal(node.PanelSourceReference.PanelId, sId) == 0)
                    return true;
            }
            return false;
        }
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // Same-type targets mean tabs are being reordered, which the parent does. Any other
            // target reorders the panel references inside this tab.
            if (insertionNode.GetType() == GetType())
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }

            if (TabSource == null)
                return null;

            //insertionNode is the node ref where we are over, insertAfter relates to "NodeOverMode" == Bottom
            ReOrderingNodes(TabSource.Items, nodes, insertionNode, insertAfter);

            // Repopulate.
            rePopulateChildNodes();

            // Set after Items is reordered and the children are rebuilt from it.
            Ribbon.SetIsModified();

            return Nodes;
        }
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewTab", cm_NewTab_Click);

            addContextMenuRenameDelete(cm, cm_Rename_Click, cm_Remove_Click, true);

            addContextMenuDuplicateCopyPaste(cm);
        }
        protected void cm_NewTab_Click(object sender, EventArgs e)
        {
            // This assumes the parent is the root tabs node.
            CUIRootRibbonTabsNode cuiRootRibbonTabsNode = Parent as CUIRootRibbonTabsNode;
            cuiRootRibbonTabsNode.CreateNewRibbonTab();
            
        }
        protected override void cm_Remove_Click(object sender, EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }


        /// <summary>
        /// Panels and panel references are dropped in as children. Tabs are only placed beside this
        /// node.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonPanelSourceNode), AllowedDropType.Child),
            new DropPlayloadType(typeof(CUIRibbonPanelSourceReferenceNode), AllowedDropType.Child),
            new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Sibling),
        };

        protected override bool OnDeleteElement()
        {
            // The whole tab source is removed from the ribbon root. Workspace references to the
            // tab are not touched here.
            CUIFile.MenuGroup.RibbonRoot.RibbonTabSources.Remove(TabSource);

            return true;
        }
    }

}
