/*
 * Tree node for one toolbar button, and the base class for separator, control and shortcut key
 * nodes; its Tag is normally a ToolbarButton. Edits to the item are resolved against the owning
 * toolbar: the parent's Tag, or, under a flyout, the toolbar the flyout refers to. Command drops
 * go to CUIToolbarNode.commandListDrop with the parent as container, while cloning and reordering
 * are forwarded to the parent node. Under a toolbar or flyout parent, ribbon and dashboard entries
 * are refused for both drag and paste.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIToolbarItemNode.
	/// </summary>
	class CUIToolbarItemNode : CUIItemTreeNode
	{
		/// <summary>
		/// Allowed drag/drop types for this node
		/// </summary>
		new public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
													  {
														  new DropPlayloadType(typeof(CUIToolbarItemNode),AllowedDropType.Sibling),
														  new DropPlayloadType(typeof(CUIToolbarItemSeparatorNode),AllowedDropType.Sibling),
														  new DropPlayloadType(typeof(CUIToolbarControlNode),AllowedDropType.Sibling),
														  new DropPlayloadType(typeof(CUIToolbarNode), AllowedDropType.Sibling),
														  new DropPlayloadType(typeof(CUIToolbarFlyoutNode), AllowedDropType.Sibling),
														  new DropPlayloadType(typeof(CUIMenuNode),AllowedDropType.Sibling)
													  };

		/// <summary>
		/// ToolbarButton object
		/// </summary>
		internal ToolbarButton ToolbarButton
		{
			// Null for tags that are not buttons, such as the ToolbarControl of a control node.
			get { return Tag as ToolbarButton;}
		}
		/// <summary>
		/// protected constructor
		/// </summary>
		protected CUIToolbarItemNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex, string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{

		}
		/// <summary>
		/// default constructor
		/// </summary>
		public CUIToolbarItemNode(ToolbarButton tb, CustomizationSection cuiFile) : 
			base(cuiFile, tb, NodeTypes.ToolBar, TreeNodeImageIndex.Command,null,false)
		{
			UpdateLabel();
		}

		#region CUITreeNode overrides
		/// <summary>
		/// Leaves the label unchanged when the tag is not a ToolbarButton.
		/// </summary>
		internal override void UpdateLabel()
		{
			if( ToolbarButton != null)
				Text = Util.ReplaceNewLineWithSpace(ToolbarButton.Name);
		}

		/// <summary>
		/// Only under a toolbar or flyout parent is the ribbon and dashboard check applied, and it
		/// then returns without calling the base. Under any other parent, or with an empty list,
		/// the base decides.
		/// </summary>
		internal override void OnCommandListDragOver(CommandList cmdList, ref System.Windows.Forms.DragDropEffects effect)
		{
			if(this.Parent is CUIAbstractToolbarNode && cmdList != null && cmdList.Count > 0)
			{
				// non-cloneable check
				foreach (CommandListEntry cle in cmdList)
				{
					if (cle.IsDashboardControl || cle.IsRibbonControl)
					{
						effect = System.Windows.Forms.DragDropEffects.None;
						return;
					}
				}
				return;
			}
			base.OnCommandListDragOver(cmdList,ref effect);
		}
		/// <summary>
		/// Returns false when no owning toolbar resolves, the tag is null, or the button is not
		/// among the toolbar's items.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			Toolbar parentToolbar = this.Parent.Tag as Toolbar;
			
			CUIToolbarFlyoutNode pFlyout = this.Parent as CUIToolbarFlyoutNode;
			if (pFlyout != null)
				parentToolbar = pFlyout.Toolbar;		

			if (parentToolbar != null && this.Tag != null)
			{
				if (parentToolbar.ToolbarItems.Contains(ToolbarButton))
				{
					parentToolbar.ToolbarItems.Remove(ToolbarButton);
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Clones are handled by the parent container rather than by this leaf.
		/// </summary>
		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			// The owning toolbar is resolved the same way as in delete, and the parent node is
			// passed along as the container node.
			Toolbar parentToolbar = this.Parent.Tag as Toolbar;
			
			CUIToolbarFlyoutNode pFlyout = this.Parent as CUIToolbarFlyoutNode;
			if (pFlyout != null)
				parentToolbar = pFlyout.Toolbar;		

			return CUIToolbarNode.commandListDrop(mCUIFile, parentToolbar, this.Parent, cle, insertionNode, noMode, macroAction);
		}
		internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

		// Ribbon and dashboard commands cannot be pasted here.
		internal override bool IsPasteAllowed()
		{
			// if MainForm.mainTab.mCopiedItems contain element of Dashboard or Ribbon, don't allow paste 
			foreach(object copiedElem in MainForm.mainTab.mCopiedItems)
			{
				// Copied items that are not command list entries are left to the base check.
				if(copiedElem != null && copiedElem is CommandListEntry)
				{
					CommandListEntry cle = copiedElem as CommandListEntry;
					if(cle.IsDashboardControl || cle.IsRibbonControl)
						return false;
				}
			}
			return base.IsPasteAllowed();
		}
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new EventHandler(insertToolbarItemSeparator));
			addMenuItemSeparator(cm);
			
			addEditMenuItem(cm, "CM_NewToolbar", new EventHandler(cm_NewToolbar_Click));
			addEditMenuItem(cm, "CM_NewFlyout", new EventHandler(insertNewFlyout));
			
			addContextMenuRenameDelete(cm, null, new EventHandler(cm_Remove_Click), true);
			addContextMenuDuplicateCopyPaste(cm);
		}

		internal override void cm_Paste_Click(object sender, EventArgs e)
		{
			DoPaste(sender, e, true);
		}
		#endregion
		/// <summary>
		/// Separators and flyouts are added to the parent, positioned relative to this item,
		/// because items take no children.
		/// </summary>
		private void insertToolbarItemSeparator(object sender, EventArgs e)
		{
			addToolbarItemSeparator(CUIParent, this);
		}
		
		private void insertNewFlyout(object sender, EventArgs e)
		{
			addToolbarFlyout(CUIParent, this);
		}
		
	}
}
