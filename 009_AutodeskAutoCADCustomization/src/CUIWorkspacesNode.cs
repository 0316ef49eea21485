/*
 * Shows a file's workspace collection as a tree node with one child per workspace. Dropping a
 * workspace node here clones that workspace into the collection and then repopulates the toolbar,
 * menu, ribbon-panel and ribbon-tab nodes. Toolbar and menu drops are passed to the matching
 * child, found by its localized label. A new workspace takes the first unused numbered name, and
 * its label opens for editing straight away.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;

using Autodesk.Windows;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIWorkspacesNode : CUIContainerTreeNode
	{
		public CUIWorkspacesNode( WorkspaceCollection workspaces, CustomizationSection cuiFile )
			: base( cuiFile, workspaces, NodeTypes.Workspaces, TreeNodeImageIndex.Workspaces, "TV_Workspaces", true )
		{
		}

		internal override object OnCloneNode( CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode,
			ref MacroCloneAction mAction, ref ContainerCloneAction cAction )
		{
			if ( sourceNode is CUIWorkspaceNode )
			{
				Workspace workspace = sourceNode.Tag as Workspace;
				// A drop on this node itself clones with no reference workspace. Otherwise the
				// target's tag is used, placed after it unless the drop is on top of it.
				Object ws = ( nodeOver != this ) ? getInsertionNodeTag( nodeOver, noMode != MultiSelectTreeview.NodeOverMode.OnTopOf ) : null;

				Workspace clone = mCUIFile.Workspaces.Clone( workspace, ws as Workspace, ref cAction );
				// These nodes are found by their localized label anywhere in the tree.
				repopulateCUINode(MSTreeView.FindTreeNode(LocalResources.GetString( "TV_Toolbars" )) as CUITreeNode);
				repopulateCUINode(MSTreeView.FindTreeNode(LocalResources.GetString( "TV_Menus" )) as CUITreeNode);
				repopulateRibbonCUINode(MSTreeView.FindTreeNode(LocalResources.GetString( "TV_RibbonPanels" )) as CUITreeNode);
				repopulateRibbonCUINode(MSTreeView.FindTreeNode(LocalResources.GetString( "TV_RibbonTabs" )) as CUITreeNode);
				return clone;
			}

			CUITreeNode ncn = null;
			// Toolbar and menu sources go to the matching child under this node; with no match, or
			// no such child, null is returned.
			if ( sourceNode is CUIWSToolbarNode || sourceNode is CUIToolbarNode )
				ncn = MSTreeView.FindTreeNode( LocalResources.GetString( "TV_Toolbars" ), Nodes ) as CUITreeNode;
			if ( sourceNode is CUIWSMenuNode || sourceNode is CUIMenuNode )
				ncn = MSTreeView.FindTreeNode( LocalResources.GetString( "TV_Menus" ), Nodes ) as CUITreeNode;

			if ( ncn != null )
			{
				return ncn.OnCloneNode( sourceNode, nodeOver, noMode, ref mAction, ref cAction );
			}

			return null;
		}

		/// <summary>
		/// A lazily loaded node is skipped; otherwise the children are rebuilt and the earlier
		/// expanded or collapsed state is restored.
		/// </summary>
		private void repopulateCUINode(CUITreeNode n)
		{
			if (n != null)
			{
				var isExpanded = n.IsExpanded;
				if (!n.IsLazyLoaded)
				{
					n.rePopulateChildNodes();
					if (isExpanded) n.Expand();
					else n.Collapse();
				}
			}
		}

		/// <summary>
		/// Unlike repopulateCUINode, a ribbon node is rebuilt even when lazily loaded, and it is
		/// collapsed first.
		/// </summary>
		private void repopulateRibbonCUINode(CUITreeNode n)
		{
			if (n != null)
			{
				var isExpanded = n.IsExpanded;
				n.Collapse();	// Collapse it so the ribbon is unloaded
				n.rePopulateChildNodes();

				if (isExpanded) n.Expand();
				else n.Collapse();
			}
		}

		internal override TreeNodeCollection OnReorderingNodes( ArrayList nodes, TreeNode insertionNode, bool insertAfter )
		{
			WorkspaceCollection ws = Tag as WorkspaceCollection;
			return reOrderingNodes( ws, nodes, insertionNode, insertAfter );
		}

		internal override void PopulateChildNodes()
		{
			foreach ( Workspace ws in ( Tag as WorkspaceCollection ) )
			{
				CUIWorkspaceNode node = new CUIWorkspaceNode( ws, mCUIFile );
				Nodes.Add( node );
				node.updateActiveLabel();
			}
		}

		protected override void addContextMenuItems( ContextMenuStrip cm )
		{
            addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewWorkspace", new EventHandler(cm_NewWorkspace_Click));
			addContextMenuRenameDelete(cm, null, null, false);
			addContextMenuDuplicateCopyPaste(cm);
		}

		static public CUIWorkspaceNode createNewWorkspace(CustomizationSection cui)
		{
            // Counts up from 1 until the name is unused, e.g. with Workspace1 and Workspace2 taken
            // it picks Workspace3.
            int i = 1;
			string wsName;
			while(true)
            { 
			    wsName = LocalResources.GetString("TV_Workspace") + i.ToString();
                if (!workspaceExists(wsName, cui)) break;
                i++;
            }

			try
			{
                Workspace ws = new Workspace(cui, wsName);
	            cui.UpdateWorkspaceConfig(wsName, true, false);
		        CUIWorkspaceNode wsn = new CUIWorkspaceNode(ws, cui);
			
				return wsn;
			} catch (Exception) { }
			return null;
		}
		public void cm_NewWorkspace_Click(object sender, System.EventArgs e)
		{
			// A null result leaves the tree unchanged; otherwise the new node is added, labelled,
			// shown, selected and opened for renaming.
			CUIWorkspaceNode node = createNewWorkspace(mCUIFile);
			if (node == null) return;
			Nodes.Add(node);
			node.updateActiveLabel();
			node.EnsureVisible();
			MSTreeView.SelectedNode = node;
			startLabelEdit(node);
		}

		/// <summary>
		/// Only workspace nodes may be dropped here, and only as children.
		/// </summary>
		new public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
			new DropPlayloadType[] { new DropPlayloadType(typeof(CUIWorkspaceNode), AllowedDropType.Child) };
	}
}
