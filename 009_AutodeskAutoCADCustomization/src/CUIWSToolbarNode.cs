/*
 * Tree node for a toolbar's entry in a workspace. Its Tag is a WorkspaceToolbar that refers to a
 * toolbar by id and menu group, and its grandparent's Tag is the Workspace. Toolbars or workspace
 * toolbars cloned onto it become new workspace toolbars in that workspace. The label shows the
 * referenced toolbar's name, with a suffix when the toolbar comes from another menu group.
 * Removing it hides the toolbar in the workspace instead of deleting the entry.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIWSToolbarNode.
	/// </summary>
	class CUIWSToolbarNode : CUIItemTreeNode
	{
		/// <summary>
		/// Allowed drag/drop types for this node
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
													  {
														  new DropPlayloadType(typeof(CUIWSToolbarNode),AllowedDropType.Sibling),
														  new DropPlayloadType(typeof(CUIToolbarNode),AllowedDropType.Sibling)
													  };

		/// <summary>
		/// default constructor
		/// </summary>
		public CUIWSToolbarNode(WorkspaceToolbar wsToolbar, CustomizationSection cuiFile) 
			: base(cuiFile, wsToolbar, NodeTypes.ToolBar, TreeNodeImageIndex.ToolBarOrFlyout,null,false)
		{
			this.UpdateLabel();
		}

		/// <summary>
		/// WorkspaceToolbar element
		/// </summary>
		internal WorkspaceToolbar WorkspaceToolbar
		{
			get { return Tag as WorkspaceToolbar;}
		}

		#region CUITreeNode overrides
		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}
		/// <summary>
		/// Both source kinds resolve to a Toolbar in the source node's own file and go through
		/// CreateWSToolbar. Any other source, or a toolbar that cannot be found, returns null.
		/// </summary>
		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUIToolbarNode srcToolbarNode = sourceNode as CUIToolbarNode;
			CUIWSToolbarNode srcWsToolbarNode = sourceNode as CUIWSToolbarNode;
			Workspace ws = this.Parent.Parent.Tag as Workspace;

			if (srcWsToolbarNode != null)
			{
				WorkspaceToolbar srcWsToolbar = srcWsToolbarNode.Tag as WorkspaceToolbar;
				Toolbar srcToolbar = sourceNode.CUIFile.getToolbar(srcWsToolbar.ToolbarId);
				if (srcToolbar != null)
				{
					return mCUIFile.CreateWSToolbar(ws, srcToolbar, sourceNode.CUIFile);
				}
			}
			
			if (srcToolbarNode != null)
			{
				Toolbar srcToolbar = sourceNode.Tag as Toolbar;
				if (srcToolbar != null)
				{
					return mCUIFile.CreateWSToolbar(ws, srcToolbar, sourceNode.CUIFile);
				}
			}
			return null;
		}
		internal override void UpdateLabel()
		{
			if (this.WorkspaceToolbar == null)
				return;
			// The label stays as it was when the workspace toolbar or its group's file is missing.
			CustomizationSection tbToolbarCUI = cuiFileFromGroup(this.WorkspaceToolbar.MenuGroup);
			if (tbToolbarCUI == null)
				return;

			Toolbar toolbar = tbToolbarCUI.getToolbar(this.WorkspaceToolbar.ToolbarId);
			if (toolbar != null)
			{
				// Ampersands are stripped, so a name &Draw shows as Draw.
				this.Text = Util.ReplaceNewLineWithSpace(toolbar.Name.Replace("&",""));
			}

			//if it is a just external toolbar, add the surfix for it
			string menuGroupName = this.WorkspaceToolbar.MenuGroup;
			if (!string.IsNullOrEmpty(menuGroupName))
			{
				// The comparison ignores case, so a group named ACAD matches acad and gets no
				// suffix.
				if (string.Compare(this.WorkspaceToolbar.CustomizationSection.MenuGroup.Name, menuGroupName, StringComparison.OrdinalIgnoreCase) != 0)
					this.Text = string.Format(LocalResources.GetString("TV_MenuGroup_Suffix"), this.Text, menuGroupName);
			}

			// Every label update raises the workspace's Modified event when this node sits under a
			// workspace.
			if (this.Parent != null)
			{
				Workspace ws = this.Parent.Parent.Tag as Workspace;
				if (ws != null)
				{
					ws.FireModifiedEvent();
				}
			}
		}

		public override void OnShowContextMenu(System.Drawing.Point loc)
		{
			// While OverrideContextMenu is set, the only command offered is leaving workspace
			// populate mode.
			if (MSTreeView.OverrideContextMenu)
			{
				ContextMenuStrip cm = new ContextMenuStrip();
				addMenuItem(cm, "CM_ExitPopulateWorkspace", new EventHandler(cm_ExitWorkspaceMode));
				cm.Show(this.TreeView, loc);
			}
			else
			{
				ContextMenuStrip cm = new ContextMenuStrip();
				addEditMenuItem(cm, "CM_Remove", new EventHandler(removeFromWS));
				cm.Show(this.TreeView, loc);
			}
		}
		#endregion 

		/// <summary>
		/// remove toolbar from WS
		/// </summary>
		private void removeFromWS(object sender, EventArgs e)
		{
			// Hides the toolbar in the workspace instead of deleting the entry. It then bumps the
			// workspace revision, marks the workspaces as modified, and removes only the tree
			// node.
			this.WorkspaceToolbar.Display = ToolbarDisplay.Hide;
			Workspace ws = this.Parent.Parent.Tag as Workspace;
			if (ws != null)
			{
				ws.UpdateRevision();
			}
			CUIFile.SetWorkspacesAreModified();
			this.Parent.Nodes.Remove(this);
		}
	}
}
