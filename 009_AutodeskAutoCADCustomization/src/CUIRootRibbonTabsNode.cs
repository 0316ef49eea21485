/*
 * Acts as the root of a CUI's ribbon tabs, with the RibbonTabSourceCollection kept in Tag and one
 * CUIRibbonTabSourceNode child per tab. Filling in the children can be put off behind a lazy
 * placeholder. Operations that need the real children leave lazy mode first: workspace mode and
 * creating a new tab. Tabs are created, cloned, reordered and removed in
 * RibbonRoot.RibbonTabSources, and each change marks the ribbon as modified.
 * AddRemoveTabToWorkspaces adds or removes a tab's references in every workspace of the CUI, or of
 * its parent CUI when there is one.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRootRibbonTabsNode : CUIRibbonContainerTreeNode
    {
        public CUIRootRibbonTabsNode(RibbonTabSourceCollection tabSources, CustomizationSection cuiFile)
             :
            base(cuiFile, tabSources, NodeTypes.RibbonTabSet, TreeNodeImageIndex.RibbonTabs, "TV_RibbonTabs", true)
        {
        }

        internal RibbonTabSourceCollection TabSources
        {
            get
            {
                return Tag as RibbonTabSourceCollection;
            }
        }
        public void EnterPopulateWorkspaceMode(Workspace ws)
        {
            // The real tab nodes have to exist before each one can switch into workspace mode.
            if (mLazyLoad)
            {
                // Populate all the nodes

                exitLazyLoadMode();
            }

            // Each tab node parks its panel children and sets its check state against the
            // workspace.
            foreach (CUIRibbonTabSourceNode treeNode in this.Nodes)
            {
                treeNode.EnterPopulateWorkspaceMode(ws);
            }
        }
        public void ExitPopulateWorkspaceMode()
        {
            // Reverses EnterPopulateWorkspaceMode on each tab node.
            foreach (CUIRibbonTabSourceNode treeNode in this.Nodes)
            {
                treeNode.ExitPopulateWorkspaceMode();
            }
        }

        /// <summary>
        /// Each tab node fills in its own panel references before it is added, so the whole subtree
        /// is built at once.
        /// </summary>
        void PopulateChildNodesWorker()
        {
            if (TabSources == null)
                return;
            
            foreach (RibbonTabSource s in TabSources)
            {
                CUIRibbonTabSourceNode node = new CUIRibbonTabSourceNode(s, mCUIFile);
                node.PopulateChildNodes();
                this.Nodes.Add(node);
            }
        }

        internal override void PopulateChildNodes()
        {
            // An empty or missing collection gets neither children nor a lazy placeholder.
            if (TabSources == null || TabSources.Count <= 0)
                return;

            if (mLazyLoad)
            {
                // Full blown population will happen later
                createLazyNode();
                return;
            }
            PopulateChildNodesWorker();
        }

        public TreeNodeCollection RibbonTabNodes
        {
            get
            {
                return this.Nodes;
            }
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            if (sourceNode == null)
                return null;

            // A payload that is not a tab, such as a panel, is forwarded to the tab being hovered,
            // which adds it as a panel reference. If the hovered node is not a tab, the result is
            // null.
            CUIRibbonTabSourceNode source = sourceNode as CUIRibbonTabSourceNode;
            if (source == null)
            {
                source = nodeOver as CUIRibbonTabSourceNode;
                if (source == null)
                    return null;

                return source.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
            }
            RibbonTabSource sourceTabSource = source.TabSource;
            if (sourceTabSource == null)
                return null;

            // The copy belongs to this CUI's ribbon root, whatever CUI the dragged tab came from.
            RibbonTabSource tabSource = new RibbonTabSource(CUIFile.MenuGroup.RibbonRoot);
            tabSource.CopyFrom(sourceTabSource);
            string copyOf = LocalResources.GetString("TV_CopyOf");
            // Except in Preserve mode, both Text and Name are passed through the localized copy-of
            // format. An empty Name takes the new Text.
            if (cAction != ContainerCloneAction.Preserve)
            {
                tabSource.Text = string.Format(copyOf, tabSource.Text);
                if (!string.IsNullOrEmpty(tabSource.Name))
                    tabSource.Name = string.Format(copyOf, tabSource.Name);
                else
                    tabSource.Name = tabSource.Text;
            }
            // The tab is appended when the tree has no tabs, when nothing is hovered, or when the
            // root itself is the target.
            if (this.Nodes.Count <= 0 || nodeOver == null || nodeOver is CUIRootRibbonTabsNode)
            {
                // We want to add it to the end of the collection
                CUIFile.MenuGroup.RibbonRoot.RibbonTabSources.Add(tabSource);
            }
            else if (nodeOver != null && nodeOver is CUIRibbonTabSourceNode)
            {
                // The tab is inserted before the hovered tab, or after it on a Bottom drop. For
                // example, a tab hovered at index 2 with a Bottom drop gives insertion at 3.
                int cloneAt = CUIFile.MenuGroup.RibbonRoot.RibbonTabSources.IndexOf(nodeOver.Tag as RibbonTabSource);
                if (noMode == MultiSelectTreeview.NodeOverMode.Bottom)
                    ++cloneAt;

                CUIFile.MenuGroup.RibbonRoot.RibbonTabSources.Insert(cloneAt, tabSource);
            }
            else
                return null;

            Ribbon.SetIsModified();
            // Preserve mode may have copied panels as well, so the panels node is rebuilt.
            if (cAction == ContainerCloneAction.Preserve)
            {
                // We need to check the panels too
                GetRibbonPanelsNode().rePopulateChildNodes();
            }
            // The tabs are rebuilt from the collection so the new tab gets a node in its place.
            GetRibbonTabsNode().rePopulateChildNodes();
            
            return tabSource;
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // Unlike the tab nodes, this does no type check. Every drop reorders TabSources and
            // then rebuilds the children.
            ReOrderingNodes(TabSources, nodes, insertionNode, insertAfter);
            // Repopulate.
            rePopulateChildNodes();

            Ribbon.SetIsModified();

            return Nodes;
        }

        public void RemoveTab(CUIRibbonTabSourceNode tabNode)
        {
            if (CUIFile.MenuGroup.RibbonRoot == null)
                return ;

            // Removes the tab from both the data and the tree.
            CUIFile.MenuGroup.RibbonRoot.RibbonTabSources.Remove(tabNode.TabSource);
            Nodes.Remove(tabNode);
            Ribbon.SetIsModified();
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewTab", cm_NewTab_Click);

            // No rename or remove handlers are given, so neither action applies to the root.
            addContextMenuRenameDelete(cm, null, null, false);
        }

        private void cm_NewTab_Click(object sender, EventArgs e)
        {
            CreateNewRibbonTab();
        }
        public void CreateNewRibbonTab()
        {
            // Lazy mode is left first so that Nodes holds real tab nodes before the new one is
            // placed after the last of them.
            exitLazyLoadMode();

            RibbonRoot ribbonRoot = CUIFile.MenuGroup.RibbonRoot;
            // Without a ribbon root, nothing is created or changed.
            if (ribbonRoot == null)
                return ;


            RibbonTabSource newTab = new RibbonTabSource(mCUIFile.MenuGroup.RibbonRoot);
            CUIRibbonTabSourceNode newNode = new CUIRibbonTabSourceNode(newTab, mCUIFile);

            TreeNodeCollection nodes = Nodes;
            // With no existing tabs, the anchor is null.
            insertAfterNode(nodes, newNode, nodes.Count == 0 ? null : nodes[nodes.Count - 1]);

            string newTabText = LocalResources.GetString("CM_NewTab");
            newTab.Text = newTabText;
            newTab.Name = newTabText;
            newNode.Text = newTabText;
            // The default text goes into Text, Name and the label. The flag makes the user's first
            // rename replace Text as well as Name.
            newNode.mUpdateTitleToo = true;

            newNode.EnsureVisible();

            // Starts in-place editing of the new node's label.
            startLabelEdit(newNode);

            // The tab enters the collection only after its node is inserted and editing has begun.
            ribbonRoot.RibbonTabSources.Add(newTab);

            Ribbon.SetIsModified();
        }

        internal bool AddRemoveTabToWorkspaces(CUIRibbonTabSourceNode cuiRibbonTabNode, bool add)
        {
            if (cuiRibbonTabNode == null || cuiRibbonTabNode.TabSource == null)
                return false;

            // Iterate through all the workspaces and add/remove the tab
            
            // Get the DC-parent CUI
            CustomizationSection dcCUI = mCUIFile;
            // Workspaces live on the parent CUI when there is one, so that is the CUI whose
            // workspaces are edited.
            CustomizationSection dc = dcCUI.ParentCUI != null ? dcCUI.ParentCUI : dcCUI;

            // A read-only CUI returns false before any workspace is changed.
            if (dc.ReadOnly)
                return false;

            // Iterate through all the workspaces
            foreach (Workspace workspace in dc.Workspaces)
            {
                // Adding appends a new reference to every workspace, with no check for one that
                // already exists. A null result from Create is skipped.
                if (add)
                {
                    // Create new tab ref
                    WSRibbonTabSourceReference tabRef = WSRibbonTabSourceReference.Create(cuiRibbonTabNode.TabSource);
                    if( tabRef != null )
                    { 
                        tabRef.Parent = workspace.WorkspaceRibbonRoot;
                        workspace.WorkspaceRibbonRoot.WorkspaceTabs.Add(tabRef);
                    }
                }
                else 
                {
                    // Remove all referneces of this tab
                    for(int i=0; i < workspace.WorkspaceRibbonRoot.WorkspaceTabs.Count; i++)
                    {
                        WSRibbonTabSourceReference tabRef = workspace.WorkspaceRibbonRoot.WorkspaceTabs[i];
                        // We need to case-sensitively check this
                        if ( string.CompareOrdinal(tabRef.MenuGroup, cuiRibbonTabNode.TabSource.MenuGroup.Name) == 0 &&
                            string.CompareOrdinal(tabRef.TabId, cuiRibbonTabNode.TabSource.ElementID) == 0)
                        {
                            workspace.WorkspaceRibbonRoot.WorkspaceTabs.Remove(tabRef);
                            // Steps back after a removal so the item that shifted into slot i is
                            // also checked. For example, with matches at 1 and 2, removing 1 and
                            // moving back to 0 means the next pass tests the former item 2, now at
                            // 1.
                            i--;
                        }
                    }
                }

            }


            //Mark as dirty only the current workspace and not all, In the DC as its unusable in other cuis.
            if (MainForm.WSCURRENT != null)
                MainForm.WSCURRENT.FireModifiedEvent();

            // Returns true whenever the CUI was writable, even if no workspace reference was added
            // or removed.
            return true;
        }

        /// <summary>
        /// Only tab source nodes can be dropped onto the root, and only as children.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Child),
        };
    }
}
