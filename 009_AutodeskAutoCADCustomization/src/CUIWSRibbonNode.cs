/*
 * Tree node for a workspace's ribbon tabs. It mirrors the WorkspaceTabs list of the WSRibbonRoot
 * held in Tag as child tab nodes, and keeps that list and the child nodes in step when tabs are
 * dropped in, removed or reordered. A dropped workspace tab node is cloned, and a dropped ribbon
 * tab source node is wrapped in a new reference. Either way the reference is appended to the list,
 * gets a child node, and the owning Workspace (taken from the parent node's Tag) and the
 * customization file are marked modified. Its context menu only offers leaving populate-workspace
 * mode.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Customization
{
	//Ribbon
	internal class CUIWSRibbonNode : CUIRibbonContainerTreeNode
	{
        public CUIWSRibbonNode(WSRibbonRoot wsRibbonRoot, CustomizationSection cui)
            : base(cui, wsRibbonRoot, NodeTypes.Unknown, TreeNodeImageIndex.RibbonTabs, "TV_WSRibbonTabs", true)
		{
        }
        /// <summary>
        /// Tag holds the WSRibbonRoot given to the constructor; this returns null if Tag holds any
        /// other type.
        /// </summary>
        internal WSRibbonRoot WorkspaceRibbonRoot { get { return Tag as WSRibbonRoot; } }
        /// <summary>
        /// The workspace comes from the parent tree node's Tag, so this node must sit under a
        /// workspace node before this is read; with no parent node it throws.
        /// </summary>
        internal Workspace Workspace { get { return Parent.Tag as Workspace; } }
        internal override void PopulateChildNodes()
		{
            if (WorkspaceRibbonRoot == null)
                return;
			// Counts only unresolved tabs, so the first unresolved tab is labelled with 0, the
			// next with 1, and so on.
			int i = 0;
            foreach (WSRibbonTabSourceReference tabRef in WorkspaceRibbonRoot.WorkspaceTabs)
			{
                CUIWSRibbonTabNode node = new CUIWSRibbonTabNode(tabRef, mCUIFile);
                // A tab reference whose TabSource is null gets a label built from resource text
                // and its MenuGroup in place of its normal one.
                if (node.WorkspaceTabSourceReference.TabSource == null)
                {
                    string strUnresolved1 = LocalResources.GetString("WS_TREE_Unresolved_Node_1");
                    string strUnresolved2 = LocalResources.GetString("WS_TREE_Unresolved_Node_2");
                    // The first resource string is the format; which of the index, brackets,
                    // second string and menu group appear depends on its placeholders.
                    node.Text = string.Format(strUnresolved1, i++, "(", strUnresolved2, ":", tabRef.MenuGroup, ")");
                }
				Nodes.Add(node);
				// Each tab node fills its own children at once, so the whole ribbon subtree is
				// built in one pass.
				node.PopulateChildNodes();
			}
		}
        /// <summary>
        /// Returns the new tab node, null for a null source or a failed clone, and a boxed false
        /// for any source type other than the two tab node kinds; nodeOver and noMode are not read,
        /// so the new tab always goes to the end.
        /// </summary>
        internal override object OnCloneNode(
            CUITreeNode sourceNode,
            CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
		{
            if (sourceNode == null)
                return null;
            WSRibbonTabSourceReference sourceTab = null;
            if (sourceNode is CUIWSRibbonTabNode)
            {
                sourceTab = (sourceNode as CUIWSRibbonTabNode).WorkspaceTabSourceReference.Clone();
            }
            else if (sourceNode is CUIRibbonTabSourceNode)
            {
                sourceTab = WSRibbonTabSourceReference.Create((sourceNode as CUIRibbonTabSourceNode).TabSource);
            }
            else
            {
                return false;
            }
            if (sourceTab == null)
                return null;
            // The clone is parented to the workspace's own ribbon root before being appended to
            // this node's tab list.
            sourceTab.SetParent(Workspace.WorkspaceRibbonRoot);
            WorkspaceRibbonRoot.WorkspaceTabs.Add(sourceTab);
            CUIWSRibbonTabNode newTabNode = new CUIWSRibbonTabNode(sourceTab, CUIFile);
            Nodes.Add(newTabNode);
            newTabNode.PopulateChildNodes();
            // Set the modified state of the MenuGroup object in the WS dialog to modified
            // so that it will show up in the WS list box
            Workspace.FireModifiedEvent();
            CUIFile.SetWorkspacesAreModified();
            return newTabNode;
		}
        /// <summary>
        /// Removes the reference from the data list and the node from the tree; unlike OnCloneNode,
        /// no modified event is raised here.
        /// </summary>
        internal void RemoveTab(CUIWSRibbonTabNode tabNode)
        {
            if (tabNode == null || WorkspaceRibbonRoot == null)
                return;
            WorkspaceRibbonRoot.WorkspaceTabs.Remove(tabNode.WorkspaceTabSourceReference);
            Nodes.Remove(tabNode);
        }
        protected override bool EnableContextMenu
        {
            get
            {
                // Looks two controls above the tree view; outside a WorkspaceTreeView the menu
                // stays enabled, inside one it is enabled only in populate-workspace mode.
                WorkspaceTreeView wsTree = this.TreeView.Parent.Parent as WorkspaceTreeView;
                if (wsTree != null)
                {
                    if (!wsTree.InPopulateWorkspaceMode)
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Reorders the tab references in the data list, flags the change, then rebuilds the child
        /// nodes from the list so the tree shows the new order; returns null when there is no root
        /// or no tab list.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {

            if (WorkspaceRibbonRoot == null)
                return null;
            if (WorkspaceRibbonRoot.WorkspaceTabs == null)
                return null;
            ReOrderingNodes(WorkspaceRibbonRoot.WorkspaceTabs, nodes, insertionNode, insertAfter);
            FireWorkspaceModifiedEvent();
            rePopulateChildNodes();
            return Nodes;
        }

        /// <summary>
        /// Set the modified state of the MenuGroup object in the WS dialog to modified
        /// so that it will show up in the WS list box
        /// </summary>
        public void FireWorkspaceModifiedEvent()
        {
            CUIWSRibbonNode ribbonRootNode = this;
            if (ribbonRootNode == null)
                return;
            // If the parent node carries no Workspace, only the file-level modified flag is set.
            Workspace ws = ribbonRootNode.Workspace;
            if (ws != null)
            {
                ws.FireModifiedEvent();
            }
            CUIFile.SetWorkspacesAreModified();
        }

        public override void OnShowContextMenu(Point loc)
        {
            // Nothing is shown unless the tree view's override flag is set; the menu then holds a
            // single item that leaves populate-workspace mode.
            if (MSTreeView.OverrideContextMenu)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                addMenuItem(cm, "CM_ExitPopulateWorkspace", new EventHandler(cm_ExitWorkspaceMode));
                cm.Show(TreeView, loc);
            }
        }
        /// <summary>
        /// Workspace tab nodes and ribbon tab source nodes may be dropped onto this node as
        /// children.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
            new DropPlayloadType(typeof(CUIWSRibbonTabNode), AllowedDropType.Child),
            new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Child)
        };
    }
}
