/*
 * Tree node for a flyout whose Tag is a ToolbarFlyout that names a toolbar by menu group and
 * alias. The Toolbar property resolves that toolbar on every read: from this file when the group
 * matches, otherwise from the other group's customization file. Drops, direct-child reorders,
 * clones and child population are carried out against that resolved toolbar through static helpers
 * on CUIToolbarNode. The constructor subscribes to the toolbar's Modified event so the children
 * are rebuilt when the referenced toolbar changes.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIToolbarFlyoutNode.
	/// </summary>
	class CUIToolbarFlyoutNode : CUIAbstractToolbarNode
	{
		/// <summary>
		/// Allowed drag/drop types for this node
		/// </summary>
		new public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] 
													  {
														  new DropPlayloadType(typeof(CUIToolbarItemNode),AllowedDropType.Child),
														  new DropPlayloadType(typeof(CUIToolbarItemSeparatorNode),AllowedDropType.Child),
														  new DropPlayloadType(typeof(CUIToolbarControlNode),AllowedDropType.Child),
														  new DropPlayloadType(typeof(CUIToolbarNode), AllowedDropType.Both),
														  new DropPlayloadType(typeof(CUIToolbarFlyoutNode), AllowedDropType.Both),
														  new DropPlayloadType(typeof(CUIMenuNode),AllowedDropType.Both)
													  };

		/// <summary>
		/// default constructor
		/// </summary>
		public CUIToolbarFlyoutNode(ToolbarFlyout flyout, CustomizationSection cui) : 
			base(cui, flyout, NodeTypes.Flyout, TreeNodeImageIndex.ToolBarOrFlyout, null, false)
		{
			// If the toolbar cannot be resolved at construction, no Modified handler is attached,
			// so later changes to it do not refresh this node.
			this.Text = flyout.FlyoutName;
			if( Toolbar != null)
				Toolbar.Modified += new EventHandler(Toolbar_Modified);
		}
		/// <summary>
		/// toolbar referenced by this flyout
		/// </summary>
		internal Toolbar Toolbar
		{
			// Returns null when the flyout's group has no customization file, or that file has no
			// toolbar with the unqualified alias.
			get 
			{
				ToolbarFlyout tbf = Tag as ToolbarFlyout;
				if (tbf.MenuGroup == mCUIFile.MenuGroupName)
					return mCUIFile.MenuGroup.Toolbars.FindToolbarWithAlias(tbf.UnqualifiedAlias);
				else
				{
					CustomizationSection mCUIGroup = cuiFileFromGroup(tbf.MenuGroup);
					if (mCUIGroup != null)
						return mCUIGroup.MenuGroup.Toolbars.FindToolbarWithAlias(tbf.UnqualifiedAlias);
				}
				return null;
			}
		}

		/// <summary>
		/// The file that owns the referenced toolbar, resolved from the flyout's group name. It is
		/// passed when building children so that the items resolve against that file.
		/// </summary>
		internal CustomizationSection ToolbarCUIFile
		{
			get 
			{ 
				ToolbarFlyout tbf = Tag as ToolbarFlyout;
				return cuiFileFromGroup(tbf.MenuGroup);
			}
		}

		#region CUITreeNode overrides
		/// <summary>
		/// Removes this flyout entry from the containing toolbar, which is the parent's Tag or the
		/// toolbar behind a parent flyout.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			Toolbar parentToolbar = this.Parent.Tag as Toolbar;
			
			CUIToolbarFlyoutNode pFlyout = this.Parent as CUIToolbarFlyoutNode;
			if (pFlyout != null)
				parentToolbar = pFlyout.Toolbar;

			if (parentToolbar.ToolbarItems.Contains(Tag as ToolbarFlyout))
			{
				parentToolbar.ToolbarItems.Remove(Tag as ToolbarFlyout);
				return true;
			}
			return false;
		}

		protected override void setNewName(string name)
		{
			(Tag as ToolbarFlyout).FlyoutName = name;
		}

		internal override void UpdateLabel()
		{
			this.Text = Util.ReplaceNewLineWithSpace(((ToolbarFlyout)this.Tag).FlyoutName);
		}

		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			// A Top drop on a flyout that is its parent's first child is handed to the parent in
			// Bottom mode. Every other drop goes into the referenced toolbar, with this node as
			// the container.
			if ((this.Index == 0) && (noMode == MultiSelectTreeview.NodeOverMode.Top))
			{
				return parentHandleCommandListDrop(cle, insertionNode, MultiSelectTreeview.NodeOverMode.Bottom, macroAction);
			}
			else
			{
				return CUIToolbarNode.commandListDrop(mCUIFile, Toolbar, this, cle, insertionNode, noMode, macroAction);
			}
		}

		/// <summary>
		/// for pasting and drag drop
		/// </summary>
		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			if (!this.Nodes.Contains(insertionNode))
			{
				//insertionNode is not the toolbar's direct child. Delegate to parent.
				return parentHandleReordering(nodes, insertionNode, insertAfter);
			}
			else  //insertionNode is the toolbar's direct child
			{
				return reOrderingNodes(Toolbar.ToolbarItems, nodes, insertionNode, insertAfter);
			}
		}

		/// <summary>
		/// for Drag/drop and copy/paste
		/// </summary>
		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return CUIToolbarNode.toolbarClone(mCUIFile, this.Toolbar, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}
		/// <summary>
		/// Children come from the referenced toolbar's items, resolved against that toolbar's own
		/// file. Nothing is added when the toolbar cannot be resolved.
		/// </summary>
		internal override void PopulateChildNodes()
		{
			// show toolbar items
			if (this.Toolbar != null)
				CUIToolbarNode.populateToolbarItems(this.Toolbar, ToolbarCUIFile, this, false);
		}
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new EventHandler(appendToolbarItemSeparator));
			addMenuItemSeparator(cm);
			
			addEditMenuItem(cm, "CM_NewToolbar", new EventHandler(cm_NewToolbar_Click));
			addEditMenuItem(cm, "CM_NewFlyout", new EventHandler(appendNewFlyout));
			
			addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), false);
			addContextMenuDuplicateCopyPaste(cm);
		}
		#endregion
		/// <summary>
		/// Both append handlers pass LastNode, so new separators and flyouts are placed after the
		/// current last child.
		/// </summary>
		private void appendToolbarItemSeparator(object sender, EventArgs e)
		{
			addToolbarItemSeparator(this, this.LastNode);
		}
		
		private void appendNewFlyout(object sender, EventArgs e)
		{
			addToolbarFlyout(this, this.LastNode);
		}
		/// <summary>
		/// Rebuilds the children whenever the referenced toolbar raises Modified, passing true
		/// where the first populate passes false.
		/// </summary>
		private void Toolbar_Modified(object source, EventArgs e)
		{
			if (this.Toolbar != null)
				CUIToolbarNode.populateToolbarItems(this.Toolbar, ToolbarCUIFile, this, true);
		}
	}
}
