/*
 * Tree nodes that show a workspace's Quick Access Toolbar buttons and its panels, plus the
 * container listing those panels. Button and panel nodes take their labels from the underlying
 * item with every '&' removed. When attached, they raise the Modified event of the workspace two
 * levels up the tree. Command-list drops on a toolbar button go to the toolbar node's shared drop
 * routine, targeting the parent QAT toolbar. The panels container reorders its
 * WorkspacePanelCollection and turns dropped panel nodes into new workspace panels. It also gives
 * numbered placeholder labels to panels it cannot resolve.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using acCui = Autodesk.AutoCAD.Customization;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIWSQATButtonNode : CUIToolbarItemNode
    {
        public CUIWSQATButtonNode(ToolbarButton wsQATButton, CustomizationSection cuiFile)
            : base(cuiFile, wsQATButton, NodeTypes.ToolBarItem, TreeNodeImageIndex.Command, null, false)
        {
            UpdateLabel();
        }

        internal ToolbarButton toolbarBtn
        {
            get
            {
                return Tag as ToolbarButton;
            }
        }

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        /// <summary>
        /// Only other QAT button nodes may be dropped here, as siblings.
        /// </summary>
        internal override DropPlayloadType[] GetAllowedDragDropPayLoadTypes()
        {
            return new DropPlayloadType[] { new DropPlayloadType(typeof(CUIWSQATButtonNode), AllowedDropType.Sibling) };
        }

        /// <summary>
        /// Acts only when the parent is a Quick Access Toolbar node; under any other parent the
        /// method does nothing. For a non-empty command list, it blocks the drop as soon as one
        /// entry is not a menu macro; for example, [macro, control] is refused at the second entry.
        /// It then returns without consulting base, even when every entry is a macro.
        /// </summary>
        internal override void OnDragOver(DragEventArgs e)
        {
            if (Parent is CUIWSQuickAccessToolbarNode)
            {
                CommandList cmdList = (CommandList)e.Data.GetData(typeof(CommandList));
                if ((cmdList != null) && (cmdList.Count > 0))
                {
                    foreach (CommandListEntry cle in cmdList)
                    {
                        if (!cle.isMenuMacro)
                        {
                            e.Effect = DragDropEffects.None;
                            break;
                        }
                    }
                    return;
                }
                base.OnDragOver(e);
            }
        }

        /// <summary>
        /// Requires the parent to be a CUIWSQuickAccessToolbarNode. The new command goes into that
        /// parent's toolbar, and the parent node receives the new child.
        /// </summary>
        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            CUIWSQuickAccessToolbarNode wsQATNode = Parent as CUIWSQuickAccessToolbarNode;
            Toolbar qat = wsQATNode.GetQATToolbar();

            TreeNode droppedNode = CUIToolbarNode.commandListDrop(mCUIFile, qat, Parent, cle, insertionNode, noMode, macroAction);
            return droppedNode;

        }

        public void rePopulateParent()
        {
            CUIWSQuickAccessToolbarNode parentQATNode = Parent as CUIWSQuickAccessToolbarNode;
            parentQATNode.rePopulateChildNodes();
        }

        /// <summary>
        /// Removes every '&amp;' from the name, so "&amp;Save" shows as "Save". In the constructor
        /// the node has no parent yet, so constructing it fires no Modified event. Later calls
        /// reach the workspace through Parent.Parent, the QAT node's parent.
        /// </summary>
        internal override void UpdateLabel()
        {
            ToolbarButton t = Tag as ToolbarButton;
            Text = t.Name.Replace("&", "");

            if (Parent != null)
            {
                Workspace w = Parent.Parent.Tag as Workspace;
                if (w != null)
                    w.FireModifiedEvent();
            }

        }

        /// <summary>
        /// In workspace-populate mode the only entry exits that mode. Otherwise the only entry is
        /// Remove.
        /// </summary>
        public override void OnShowContextMenu(Point loc)
        {
            ContextMenu cm;

            if (MSTreeView.OverrideContextMenu)
            {
                cm = new ContextMenu();
                addMenuItem(cm, "CM_ExitPopulateWorkspace", new System.EventHandler(cm_ExitWorkspaceMode));
                cm.Show(TreeView, loc);
                return;
            }

            cm = new ContextMenu();
            addEditMenuItem(cm, "CM_Remove", new System.EventHandler(removeFromWS));
            cm.Show(TreeView, loc);
        }

        /// <summary>
        /// Removes the button from the toolbar's items only if it is present there. Only then does
        /// it fire the toolbar's Modified event and mark the section dirty.
        /// </summary>
        private void removeFromWS(object sender, EventArgs e)
        {
            CUIWSQuickAccessToolbarNode wsQATNode = Parent as CUIWSQuickAccessToolbarNode;
            Toolbar qat = wsQATNode.GetQATToolbar();

            if ((qat != null) && (Tag != null) && qat.ToolbarItems.Contains(ToolbarButton))
            {
                qat.ToolbarItems.Remove(ToolbarButton);
                qat.FireModifiedEvent();
                mCUIFile.MakeDirty();
            }
        }
    }

    internal class CUIWSPanelNode : CUIItemTreeNode
    {
        public CUIWSPanelNode(WorkspacePanel wsPanel, CustomizationSection cuiFile)
            : base(cuiFile, wsPanel, NodeTypes.Panel, TreeNodeImageIndex.ESWDashboard, null, false)
        {
            UpdateLabel();
        }

        internal WorkspacePanel WorkspacePanel
        {
            get
            {
                return Tag as WorkspacePanel;
            }
        }


        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        internal override DropPlayloadType[] GetAllowedDragDropPayLoadTypes()
        {
            // Existing workspace panel nodes and plain panel nodes may both be dropped as
            // siblings.
            return new DropPlayloadType[] { new DropPlayloadType(typeof(CUIWSPanelNode), AllowedDropType.Sibling), new DropPlayloadType(typeof(CUIPanelNode), AllowedDropType.Sibling) };
        }

        /// <summary>
        /// Finds the customization section for the panel's menu group. If there is none, it returns
        /// before touching Text or firing events. The same happens to the label when the PanelID
        /// does not resolve. A new node then keeps an empty label, which
        /// CUIWSPanelsNode.PopulateChildNodes treats as unresolved.
        /// </summary>
        internal override void UpdateLabel()
        {
            WorkspacePanel wsPanel = Tag as WorkspacePanel;
            CustomizationSection cuiFile = cuiFileFromGroup(wsPanel.MenuGroup);
            if (cuiFile == null)
                return;

            Panel pn = cuiFile.getPanel(wsPanel.PanelID);
            if (pn != null)
            {
                Text = pn.Name.Replace("&", "");
            }

            if (Parent != null)
            {
                Workspace w = Parent.Parent.Tag as Workspace;
                if (w != null)
                    w.FireModifiedEvent();
            }

        }

        public override void OnShowContextMenu(Point loc)
        {
            ContextMenu cm;

            if (MSTreeView.OverrideContextMenu)
            {
                cm = new ContextMenu();
                addMenuItem(cm, "CM_ExitPopulateWorkspace", new System.EventHandler(cm_ExitWorkspaceMode));
                cm.Show(TreeView, loc);
                return;
            }

            cm = new ContextMenu();
            addEditMenuItem(cm, "CM_Remove", new System.EventHandler(removeFromWS));
            cm.Show(TreeView, loc);
        }

        /// <summary>
        /// The workspace is found through Parent.Parent before the node detaches itself. After
        /// Parent.Nodes.Remove, Parent is null and that lookup could no longer be made. The
        /// Modified event fires whenever the workspace is found, even if the panel tag is null.
        /// </summary>
        private void removeFromWS(object sender, EventArgs e)
        {
            Workspace wsNode = Parent.Parent.Tag as Workspace;
            if (wsNode != null)
            {
                if (WorkspacePanel != null)
                    wsNode.WorkspacePanels.Remove(WorkspacePanel);
                wsNode.FireModifiedEvent();
            }

            Parent.Nodes.Remove(this);
            mCUIFile.MakeDirty();
        }
    }
    internal class CUIWSPanelsNode : CUIContainerTreeNode
    {
        /// <summary>
        /// Tagged with the workspace's panel collection; the label comes from the resource key
        /// "TV_Panels".
        /// </summary>
        public CUIWSPanelsNode(WorkspacePanelCollection panels, CustomizationSection cuiFile)
            : base(cuiFile, panels, NodeTypes.Panels, TreeNodeImageIndex.ESWDashboard, "TV_Panels", true)
        {
        }

        internal WorkspacePanelCollection WorkspacePanels
        {
            get
            {
                return Tag as WorkspacePanelCollection;
            }
        }

        /// <summary>
        /// Reorders the entries in the WorkspacePanelCollection itself, not only the tree nodes.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return reOrderingNodes(WorkspacePanels, nodes, insertionNode, insertAfter);
        }

        internal override DropPlayloadType[] GetAllowedDragDropPayLoadTypes()
        {
            return new DropPlayloadType[] { new DropPlayloadType(typeof(CUIWSPanelNode), AllowedDropType.Child), new DropPlayloadType(typeof(CUIPanelNode), AllowedDropType.Child) };
        }

        /// <summary>
        /// The workspace is this container's parent tag. A drop on the container itself passes no
        /// insertion panel. A drop on a child looks up the neighbouring panel tag, where any mode
        /// other than Top passes true. A dragged workspace panel node is first resolved to its
        /// Panel through its own section's PanelID; a dragged panel node carries the Panel as its
        /// tag. Either way CreateWSPanel builds the new entry under the source's menu group name.
        /// Unresolvable sources return null.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            CUIPanelNode pNode = sourceNode as CUIPanelNode;
            CUIWSPanelNode wsPanelNode = sourceNode as CUIWSPanelNode;
            Workspace wsTag = Parent.Tag as Workspace;

            WorkspacePanel insWSPanel = (nodeOver != this) ? getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.Top)) as WorkspacePanel : null;

            if (wsPanelNode != null)
            {
                WorkspacePanel curWSPanel = wsPanelNode.Tag as WorkspacePanel;
                Panel curPanel = sourceNode.CUIFile.getPanel(curWSPanel.PanelID);
                if (curPanel != null)
                {
                    return mCUIFile.CreateWSPanel(wsTag, curPanel, sourceNode.CUIFile.MenuGroupName, insWSPanel);
                }
            }
            if (pNode != null)
            {
                Panel pnCopy = sourceNode.Tag as Panel;
                if (pnCopy != null)
                {
                    return mCUIFile.CreateWSPanel(wsTag, pnCopy, sourceNode.CUIFile.MenuGroupName, insWSPanel);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false only inside a WorkspaceTreeView (two parents above the TreeView) that is
        /// not in populate mode. A tree hosted anywhere else keeps the menu.
        /// </summary>
        protected override bool EnableContextMenu
        {
            get
            {
                WorkspaceTreeView wsTV = TreeView.Parent.Parent as WorkspaceTreeView;
                if ((wsTV != null) && (!wsTV.InPopulateWorkspaceMode))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The counter rises only for panels whose label stayed empty. For [resolved, unresolved,
        /// unresolved], the placeholders are numbered 1 and 2. Each placeholder joins two localized
        /// strings with the panel's menu group so the user can see which group failed to resolve.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            if (WorkspacePanels != null)
            {
                int unresolvedCounter = 0;
                foreach (WorkspacePanel wsPanel in WorkspacePanels)
                {
                    CUIWSPanelNode wsPanelNode = new CUIWSPanelNode(wsPanel, mCUIFile);
                    if (wsPanelNode.Text == "")
                        wsPanelNode.Text
                            = LocalResources.GetString("WS_TREE_Unresolved_Node_1")
                            + " " + (++unresolvedCounter).ToString()
                            + " (" + LocalResources.GetString("WS_TREE_Unresolved_Node_2")
                            + ": " + wsPanel.MenuGroup + ")";

                    Nodes.Add(wsPanelNode);
                }
            }
        }
    }
}
