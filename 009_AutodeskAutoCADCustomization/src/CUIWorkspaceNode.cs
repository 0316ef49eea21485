/*
 * Shows one workspace as a tree node whose label is the workspace name, with suffixes added when
 * it is the default or the current workspace. The node subscribes to the workspace's Modified
 * event, so renames, reorders and child updates that fire the event refresh the label. Populating
 * the node builds five child containers, and drops are routed to the matching container. Setting
 * the current or default workspace relabels every workspace node in both the main and the
 * enterprise CUI trees.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// CUIWorkspaceNode.
	/// </summary>
	public class CUIWorkspaceNode : CUIContainerTreeNode
	{
		#region Constructor
		public CUIWorkspaceNode(Workspace workspace, CustomizationSection cuiFile) :
			base(cuiFile, workspace, NodeTypes.Workspace, TreeNodeImageIndex.Workspace, null, false)
		{
			// The label is set before the handler is attached; the handler then keeps it in sync.
			UpdateLabel();

			// Catch Workspace modified event to update label.
			workspace.Modified += Workspace_Modified;
		}
		#endregion
		#region Overridden properties/methods
		/// <summary>
		/// Rebuilds the text each time starting from the bare name, so suffixes never pile up over
		/// repeated calls.
		/// </summary>
		internal override void UpdateLabel()
		{
			// We can be called before the node is fully constructed
			Text = Workspace.Name;

            // For example, a workspace that is both the default and the current one gets the
            // default suffix and then the active suffix, in that order.
            if (Tag is Workspace ws && ws.DefaultWorkspace)
            {
                Text += LocalResources.GetString("TV_DefaultWorkspaceSuffix");
            }

            // Compares the current workspace with Tag, so only this exact Workspace object counts
            // as active, not another one with the same name.
            if (MainForm.WSCURRENT != null && MainForm.WSCURRENT == Tag)
                Text += LocalResources.GetString("TV_ActiveWorkspaceSuffix");
        }

		internal void resetActiveLabel()
		{
			UpdateLabel();
		}
		
		/// <summary>
		/// Runs only for nodes of the enterprise CUI. It finds the workspace with the same name in
		/// the main CUI and relabels that node.
		/// </summary>
		internal void updateActiveLabel()
		{
			if (mCUIFile == Document.EnterpriseCUIFile)
			{
				Workspace ws = null;
				if (Document.MainCuiDoc != null)
					ws = Document.MainCuiDoc.CUIFile.getWorkspace(Workspace.Name);
				if (ws != null)
				{
					CUITreeNode cn = MSTreeView.FindTreeNodeTag(ws) as CUITreeNode;
					if (cn != null)
						cn.UpdateLabel();
				}
			}
		}
		#endregion
		#region overridden methods
		#region Workspace
		public Workspace Workspace { get { return Tag as Workspace; } }
		#endregion
		#region clone/reorder
		/// <summary>
		/// Chooses a child container by the dragged node's kind and delegates the clone to it.
		/// Containers are found by their localized label, so a source kind with no matching
		/// container returns null.
		/// </summary>
		internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUITreeNode containerNode = null;
			if ((sourceNode is CUIMenuNode) || (sourceNode is CUIWSMenuNode))
				containerNode = MSTreeView.FindTreeNode(LocalResources.GetString("TV_Menus"), Nodes) as CUITreeNode;
			else if ((sourceNode is CUIToolbarNode) || (sourceNode is CUIWSToolbarNode))
				containerNode = MSTreeView.FindTreeNode(LocalResources.GetString("TV_Toolbars"), Nodes) as CUITreeNode;
			else if ((sourceNode is CUIQATToolbarNode) || (sourceNode is CUIWSQuickAccessToolbarNode))
				containerNode = MSTreeView.FindTreeNode(LocalResources.GetString("TV_QuickAccessToolbars"), Nodes) as CUITreeNode;
			else if ((sourceNode is CUIRibbonTabSourceNode) || (sourceNode is CUIWSRibbonTabNode))
				containerNode = MSTreeView.FindTreeNode(LocalResources.GetString("TV_RibbonTabs"), Nodes) as CUITreeNode;
			if (containerNode != null)
				return containerNode.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
			return null;
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			// Workspace order is handled by the parent node.
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}
		#endregion
		/// <summary>
		/// Only other workspace nodes are listed, with Sibling.
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIWorkspaceNode), AllowedDropType.Sibling),
		};
		/// <summary>
		/// Builds the containers in order: quick access toolbars, toolbars, menus, dockable
		/// windows, ribbon. Each one is attached before it is populated, so it already has a Parent
		/// and a TreeView while its children are built.
		/// </summary>
		internal override void PopulateChildNodes()
		{
			Workspace w = Workspace;
			// Quick Access Toolbars
			CUIWSQuickAccessToolbarNode qatn = new CUIWSQuickAccessToolbarNode(w.WorkspaceQuickAccessToolbar, mCUIFile);
			Nodes.Add(qatn);
			qatn.PopulateChildNodes();
			// WorkspaceToolbars
			CUIWSToolbarsNode wtn = new CUIWSToolbarsNode(w.WorkspaceToolbars, mCUIFile);
			Nodes.Add(wtn);
			wtn.PopulateChildNodes();
			// WorkspaceMenus
			CUIWSMenusNode wmn = new CUIWSMenusNode(w.WorkspacePopMenus, mCUIFile);
			Nodes.Add(wmn);
			wmn.PopulateChildNodes();
			// DockableWindows
			CUIWSDockableWindowsNode wdw = new CUIWSDockableWindowsNode(w.DockableWindows, mCUIFile);
			Nodes.Add(wdw);
			wdw.PopulateChildNodes();
			// WorkspaceRibbon
			CUIWSRibbonNode wrn = new CUIWSRibbonNode(w.WorkspaceRibbonRoot, mCUIFile);
			Nodes.Add(wrn);
			wrn.PopulateChildNodes();
		}

		/// <summary>
		/// Returns false and removes nothing if the workspace has no toolbar collection.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			WorkspaceCollection col = Parent.Tag as WorkspaceCollection;
			WorkspaceToolbarCollection wt_col = (Tag as Workspace).WorkspaceToolbars;
			if (wt_col == null)
				return false;
			foreach (WorkspaceToolbar wt in wt_col)
			{
				CUIWSToolbarNode wtn = new CUIWSToolbarNode(wt, mCUIFile);
				const string QAT_NodeNamePrefix = "ID_QAT";
				// Ordinal, case-sensitive prefix test. Toolbars whose ID starts with ID_QAT are
				// removed from this file's toolbar collection as well as from the workspace.
				if (string.CompareOrdinal(wt.ToolbarId, 0, QAT_NodeNamePrefix, 0, QAT_NodeNamePrefix.Length) == 0)
				{
					// Remove the element
					Toolbar tb = cuiFileFromGroup(wt.MenuGroup)?.getToolbar(wt.ToolbarId);
					ToolbarCollection toolbars = (MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.Toolbars) as CUIToolbarsNode).Tag
						as ToolbarCollection;
					if (tb != null && toolbars != null && toolbars.Contains(tb))
						toolbars.Remove(tb);
				}
			}

			// After the QAT cleanup, the workspace is removed from the parent collection and its
			// stored configuration is deleted by name.
			col.Remove(Tag as Workspace);
			mCUIFile.deleteWorkspaceConfig(Workspace.Name);
			return true;
		}

		internal override bool IsDeleteable()
		{
			// Workspace nodes shown inside a WorkspaceTreeView cannot be deleted or renamed;
			// elsewhere the base rules apply.
			if((TreeView.Parent.Parent is WorkspaceTreeView) == true)
				return false;
			return base.IsDeleteable();
		}

		internal override bool IsRenameable()
		{
			if ((TreeView.Parent.Parent is WorkspaceTreeView) == true)
				return false;
			return base.IsRenameable();
		}

		/// <summary>
		/// The configuration is renamed while Workspace.Name still holds the old name. Setting the
		/// name first would make the lookup use the new one.
		/// </summary>
		protected override void setNewName(string name)
		{
			Workspace w = Tag as Workspace;
			if (w != null)
			{
				mCUIFile.renameWorkspaceConfig(Workspace.Name, name);
				w.Name = name;
				// Raising Modified makes Workspace_Modified rebuild this node's label with the new
				// name.
				w.FireModifiedEvent();
			}
		}

		/// <summary>
		/// Rejects a name that is already used by a workspace in this CUI file.
		/// </summary>
		protected override bool itemExist(string name)
		{
			return workspaceExists(name, mCUIFile);
		}

		protected override bool EnableContextMenu
		{
			get
			{
				WorkspaceTreeView cTv = (this.TreeView.Parent.Parent as WorkspaceTreeView);
				if (cTv != null && !cTv.InPopulateWorkspaceMode)
				{
					return false;
				}
				return true;
			}
		}
		
		/// <summary>
		/// Set current is disabled when this file is not the enterprise CUI and the enterprise CUI holds a workspace of the same name.
		/// </summary>
		private bool IsSetCurrentAvailable()
		{
			bool isAvailable = true;
			// If there is no enterprise CUI, isInEnterpriseCUI is false, so Set Current stays
			// available.
			bool isInEnterpriseCUI = Document.EnterpriseCUIFile != null && Document.EnterpriseCUIFile.getWorkspace(Workspace.Name) != null;
			if (Document.EnterpriseCUIFile != mCUIFile)
			{
				isAvailable = !isInEnterpriseCUI;
			}
			return isAvailable;
		}
		#endregion
		#region context menu
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			MainForm cMainForm = MainForm.mainTab;
			// Populate Workspace is offered only when the main form's first tab is selected.
			if (cMainForm != null && cMainForm.SelectedTab == 0)
			{
				addEditMenuItem(cm, "CM_PopulateWorkspace", cm_PopWs_Click);
			}
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewWorkspace", cm_NewWorkspace_Click);
			// Set Current is added in an enabled or disabled state according to
			// IsSetCurrentAvailable.
			addMenuItem(cm, "CM_Set_Current", cm_setCurrent_Click, IsSetCurrentAvailable());
			addMenuItem(cm, "CM_Set_DefaultWS", cm_setDefaultWS_Click);
			addContextMenuRenameDelete(cm, cm_Rename_Click, cm_Remove_Click, false);
			addContextMenuDuplicateCopyPaste(cm);
		}

	    private void cm_PopWs_Click(object sender, EventArgs e)
	    {
			MainForm cMainForm = MainForm.mainTab;
			if (cMainForm != null)
			{
				// Hands this node to the main form, which enters populate-workspace mode for it.
				cMainForm.PopulateWorkspaceMode(this);
			}
	    }

        /// <summary>
        /// Does nothing unless a host application is present. It stores this workspace as the
        /// static current one, then relabels the workspace nodes in both trees so the active suffix
        /// moves.
        /// </summary>
        private void cm_setCurrent_Click(object sender, EventArgs e)
		{
			if (HostApplicationServices.Current != null)
			{
				string ws_name = Workspace.Name;
				MainForm.WSCURRENT = this.Workspace;

				updateActiveLabels(Document.MainCuiFile);
				updateActiveLabels(Document.EnterpriseCUIFile);
			}
		}
		
		private void cm_setDefaultWS_Click(object sender, EventArgs e)
		{
			WorkspaceCollection wsCol = Parent.Tag as WorkspaceCollection;
			Workspace w = Tag as Workspace;
			if (wsCol != null && w != null)
			{
				// The default is set by element ID, not by name. Both trees are relabelled
				// afterwards so the default suffix moves.
				wsCol.SetDefaultWorkspace(w.ElementID);

				updateActiveLabels(Document.MainCuiFile);
				updateActiveLabels(Document.EnterpriseCUIFile);
			}
		}
		
		/// <summary>
		/// A null file is ignored. Every child of the file's workspace root node is cast to
		/// CUIWorkspaceNode and relabelled.
		/// </summary>
		private void updateActiveLabels(CustomizationSection cui)
		{
			if (cui == null)
				return;
			TreeNode rootWSCUI = MSTreeView.FindTreeNodeTag(cui.Workspaces);
			if (rootWSCUI != null)
			{
				foreach (CUIWorkspaceNode cWSNode in rootWSCUI.Nodes)
				{
					cWSNode.resetActiveLabel();
				}
			}
		}

        /// <summary>
        /// A null result from createNewWorkspace ends the command with no change. Otherwise the new
        /// node is added as a sibling, labelled, scrolled into view, selected and put into label
        /// edit.
        /// </summary>
        protected virtual void cm_NewWorkspace_Click(object sender, EventArgs e)
		{
			CUIWorkspaceNode cwNode = CUIWorkspacesNode.createNewWorkspace(mCUIFile);
			if (cwNode == null) 
				return;   
			Parent.Nodes.Add(cwNode);
			cwNode.updateActiveLabel();
			cwNode.EnsureVisible();
			MSTreeView.SelectedNode = cwNode;
			startLabelEdit(cwNode);       
		}
		internal override void cm_Rename_Click(object sender, EventArgs e)
		{
			// Resets the text to the bare name, so the edit box does not contain the default or
			// active suffixes.
			Text = Workspace.Name;
			startLabelEdit(this);		
		}
		internal override void cm_Paste_Click(object sender, EventArgs e)
		{
			DoPaste(sender, e, true);
		}
		#endregion
		#region Workspace modified handling
		/// <summary>
		/// Raised by FireModifiedEvent calls on this workspace, including those from child nodes
		/// and from setNewName.
		/// </summary>
		private void Workspace_Modified(object sender, EventArgs e)
		{
			UpdateLabel();
		}
		#endregion
	}
}
