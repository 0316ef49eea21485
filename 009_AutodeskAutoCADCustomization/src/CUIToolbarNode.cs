/*
 * Shows one classic toolbar as a tree node whose Tag is the Toolbar and whose children are its
 * buttons, separators, controls and flyouts. The node rebuilds its children, reusing existing
 * nodes, whenever the toolbar raises Modified. Cloning turns dropped flyouts, buttons, toolbars
 * and menus into toolbar items, and a menu first becomes a new toolbar with its own tree node.
 * Flyout children are expanded only when IsCircularReference finds no repeat of their toolbar
 * higher up. Workspace mode hides the children until ExitPopulateWorkspaceMode restores them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIToolbarNode : CUIAbstractToolbarNode
	{
		public CUIToolbarNode(Toolbar toolbar, CustomizationSection cuiFile):
			base(cuiFile, toolbar, NodeTypes.ToolBar, TreeNodeImageIndex.ToolBarOrFlyout, toolbar.Name, false)
		{
			((VersionableElement)Toolbar).Modified += new EventHandler(Toolbar_Modified);
		}

		internal Toolbar Toolbar
		{
			get
			{
				return Tag as Toolbar;
			}
		}

		System.Collections.ArrayList mHiddenButtons = new System.Collections.ArrayList();
		/// <summary>
		/// The workspace must not be null, since its toolbars are enumerated directly.
		/// </summary>
		public void EnterPopulateWorkspaceMode(Workspace ws)
		{
			foreach (TreeNode n in Nodes)
			{
				mHiddenButtons.Add(n);
			}

			Nodes.Clear();

			foreach (WorkspaceToolbar wt in ws.WorkspaceToolbars)
			{
				if (wt.MenuGroup == CUIFile.MenuGroupName && wt.ToolbarId == Toolbar.ElementID)
				{
					// The check state is set to 2 only for a matching workspace toolbar with
					// Display equal to 1. Otherwise the check state is left as it was.
					if (wt.Display == 1)
					{
						MSTreeView.SetCheckState(this, 2, true);
					}
				}
			}
		}

		public void ExitPopulateWorkspaceMode()
		{
			foreach (TreeNode n in mHiddenButtons)
			{
				Nodes.Add(n);
			}

			mHiddenButtons.Clear();
			MSTreeView.SetCheckboxState(this, 0);
		}

		protected override bool OnDeleteElement()
		{
			ToolbarCollection col = this.Parent.Tag as ToolbarCollection;
			Toolbar tbElement = this.Tag as Toolbar;

			if (col != null && col.Contains(tbElement))
			{
				removeFromWorkspaces(tbElement);
				col.Remove(tbElement);

				return true;
			}

			return false;
		}

		protected override void setNewName(string name)
		{
			if (this.Toolbar != null)
				this.Toolbar.Name = name;
		}

		/// <summary>
		/// Names are compared case-insensitively against every toolbar in the parent's collection,
		/// so Draw and DRAW count as the same name.
		/// </summary>
		protected override bool itemExist(string name)
		{
			ToolbarCollection col = this.Parent.Tag as ToolbarCollection;
			foreach (Toolbar tb in col)
				if (String.Compare(tb.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
					return true;
			return false;
		}

		internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return toolbarClone(mCUIFile, this.Toolbar, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		internal static object toolbarClone(CustomizationSection cui, Toolbar toolbar, CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUIToolbarFlyoutNode fly = sourceNode as CUIToolbarFlyoutNode;
			CUIToolbarItemNode button = sourceNode as CUIToolbarItemNode;
			CUIToolbarNode tb = sourceNode as CUIToolbarNode;
			CUIMenuNode menu = sourceNode as CUIMenuNode;
			// The anchor is the insertion node's tag, with the flag set for every mode except
			// Between. The source node type then picks one of four branches, and any other source
			// returns null.
			ToolbarItemBase node_over = CUITreeNode.getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Between) as ToolbarItemBase;

			CustomizationElement elem = null;

			if (fly != null)
			{
				ToolbarFlyout flyout = fly.Tag as ToolbarFlyout;
				elem = toolbar.ToolbarItems.Clone(flyout, node_over);
			}
			else if (button != null)
			{
				elem = toolbar.ToolbarItems.Clone(button.Tag as ToolbarItemBase, node_over);
			}
			else if (tb != null)
			{
				int index = toolbar.ToolbarItems.IndexOf(node_over);
				Toolbar subToolbar = tb.Tag as Toolbar;
				// A dropped toolbar is not copied; instead a flyout is created that refers to it
				// by name, description, menu group and first alias, at the anchor's index.
				elem = new ToolbarFlyout(subToolbar.Name, subToolbar.Description, subToolbar.CustomizationSection.MenuGroupName, subToolbar.Aliases[0], toolbar, index);
			}
			else if (menu != null)
			{
				int index = toolbar.ToolbarItems.IndexOf(node_over);

				PopMenu popMenu = menu.Tag as PopMenu;
				if (popMenu != null)
				{
					// A dropped menu is first cloned into a new toolbar in the same toolbar
					// collection, and a failed clone returns null. A flyout pointing to that new
					// toolbar is then created.
					Toolbar newToolbar = (Toolbar)toolbar.Parent.Toolbars.Clone(popMenu, node_over, ref cAction);
					if (newToolbar == null)
					{
						return null;
					}

					elem = new ToolbarFlyout(newToolbar.Name, newToolbar.Description, newToolbar.CustomizationSection.MenuGroupName, newToolbar.Aliases[0], toolbar, index);

					CUIToolbarNode tbNode = new CUIToolbarNode(newToolbar, newToolbar.CustomizationSection);
					CUITreeNode tbCol = (CUITreeNode)sourceNode.MSTreeView.FindTreeNodeTag(newToolbar.CustomizationSection.MenuGroup.Toolbars);
					// The new toolbar's node is appended after the last node under the Toolbars
					// collection node, filled in and collapsed, but only if that collection node
					// is found in the tree.
					if (tbCol != null)
					{
						TreeNodeCollection tbCol_Nodes = tbCol.Nodes;
						CUITreeNode.insertAfterNode(tbCol_Nodes, tbNode, tbCol_Nodes.Count == 0 ? null : tbCol_Nodes[tbCol_Nodes.Count - 1]);
						tbNode.rePopulateChildNodes();
						tbNode.Collapse();
					}
				}
			}
			return elem;
		}

		internal static TreeNode commandListDrop(CustomizationSection cui, Toolbar tb, TreeNode tbNode, CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			object overTag = CUITreeNode.getInsertionNodeTag(insertionNode, noMode != MultiSelectTreeview.NodeOverMode.Between);

			if (overTag == null && insertionNode == null)
			{
				overTag = CUITreeNode.getFirstNodeTag(tbNode);
			}

			MultiSelectTreeview tv = tbNode.TreeView as MultiSelectTreeview;

			// Dashboard and ribbon entries are always refused on a classic toolbar.
			if (cle.IsDashboardControl || cle.IsRibbonControl)
			{
				return null;
			}
			else if (cle.IsToolbarControl)
			{
				ControlType controlId;
				try
				{
					// The entry's Uid must be a ControlType name; any other value ends in an
					// ArgumentException, which makes the drop return null.
					controlId = (ControlType)Enum.Parse(typeof(ControlType), cle.Uid);
				}
				catch (System.ArgumentException)
				{
					return null;
				}
				int index = tb.ToolbarItems.IndexOf(overTag as ToolbarItemBase);
				ToolbarControl control = new ToolbarControl(controlId, tb, index);
				// The constructor inserts the item into the toolbar; the toolbar's nodes are made
				// again (keeping the others) so the new item's node can be returned for selection.
				populateToolbarItems(tb, cui, (CUITreeNode)tbNode, true);
				return tv.FindTreeNodeTag(control, tbNode.Nodes);
			}
			else
			{
				MenuMacro menuMacroClone = CUITreeNode.cloneMenuMacro(cui, cle.MenuMacro);
				if (menuMacroClone == null)
				{
					return null;
				}

				int buttonIndex = tb.ToolbarItems.IndexOf(overTag as ToolbarItemBase);
				ToolbarButton button = new ToolbarButton(menuMacroClone.ElementID, null, tb, buttonIndex);
				// As with controls, the tree is rebuilt with reuse so that the new button's node
				// can be found and returned.
				populateToolbarItems(tb, cui, (CUITreeNode)tbNode, true);
				return tv.FindTreeNodeTag(button, tbNode.Nodes);
			}
		}

		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			TreeNode overNode = (MultiSelectTreeview.NodeOverMode.Middle == noMode ? CUITreeNode.getLastNode(this) : null);

			return commandListDrop(mCUIFile, this.Toolbar, this, cle, overNode, noMode, macroAction);
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			if (insertionNode.GetType() == this.GetType())
			{
				//insert below a flyout or a toolbar  (parent is gMenu)
				return this.parentHandleReordering(nodes, insertionNode, insertAfter);
			}
			else
			{
				Toolbar parentToolbar = this.Tag as Toolbar;

				return reOrderingNodes(parentToolbar.ToolbarItems, nodes, insertionNode, insertAfter);
			}
		}

		internal override void PopulateChildNodes()
		{
			CUIToolbarNode.populateToolbarItems(this.Toolbar, this.mCUIFile, this, false);
		}

		/// <summary>
		/// Walks up from tbItemNode through toolbar and flyout nodes and returns true as soon as
		/// one has the same Toolbar as fly. The walk stops with false at a null parent or at any
		/// other node type, such as a collection node.
		/// </summary>
		internal static Boolean IsCircularReference(CUIToolbarFlyoutNode fly, CUITreeNode tbItemNode)
		{
			if (tbItemNode == null)
			{
				return false;
			}

			CUIToolbarNode tbNode = tbItemNode as CUIToolbarNode;
			CUIToolbarFlyoutNode flyNode = tbItemNode as CUIToolbarFlyoutNode;

			if (tbNode != null)
			{
				if (tbNode.Toolbar == fly.Toolbar)
					return true;

				return IsCircularReference(fly, tbNode.Parent as CUITreeNode);
			}
			else if (flyNode != null)
			{
				if (flyNode.Toolbar == fly.Toolbar)
				{
					return true;
				}

				return IsCircularReference(fly, flyNode.Parent as CUITreeNode);
			}

			return false;
		}

		internal static void populateToolbarItems(Toolbar tb, CustomizationSection cui, CUITreeNode parent, Boolean reuseNode)
		{
			if (tb == null)
			{
				return;
			}

			// With reuseNode, existing children are indexed by tag and then detached, so each
			// unchanged item gets its old node back in the new order.
			Hashtable mData = null;
			if (reuseNode == true)
			{
				mData = new Hashtable();

				foreach (CUITreeNode tn in parent.Nodes)
				{
					if (mData.ContainsKey(tn.Tag) == false)
					{
						mData.Add(tn.Tag, tn);
					}
				}

				parent.Nodes.Clear();
			}

			foreach (object obj in tb.ToolbarItems)
			{
				ToolbarButton elem = obj as ToolbarButton;
				ToolbarControl control = obj as ToolbarControl;
				ToolbarFlyout flyout = obj as ToolbarFlyout;

				CUITreeNode newNode = null;

				if (reuseNode == true)
				{
					if (mData != null && mData.Contains(obj))
					{
						newNode = mData[obj] as CUITreeNode;
					}
				}

				if (newNode == null)
				{
					if (elem != null)
					{
						// Buttons marked as separators get separator nodes, and all other buttons
						// get item nodes.
						if (elem.IsSeparator)
						{
							newNode = new CUIToolbarItemSeparatorNode(elem, cui);
						}
						else
						{
							newNode = new CUIToolbarItemNode(elem, cui);
						}
					}
					else if (control != null)
					{
						newNode = new CUIToolbarControlNode(control, cui);
					}
					else if (flyout != null)
					{
						newNode = new CUIToolbarFlyoutNode(flyout, cui);

						// A flyout node is added at once and then cleared so that the shared Add
						// below skips it. IsCircular is reset and set true only when the parent
						// chain already shows the same toolbar. In that case its children are not
						// filled in, so a toolbar reached again through its own flyouts is not
						// expanded again. Reused flyout nodes skip this check.
						flyout.IsCircular = false;
						parent.Nodes.Add(newNode);

						if (CUIToolbarNode.IsCircularReference(newNode as CUIToolbarFlyoutNode, parent) == false)
						{
							newNode.PopulateChildNodes();
						}
						else
						{
							flyout.IsCircular = true;
						}

						newNode = null;
					}
				}

				if (newNode != null)
				{
					parent.Nodes.Add(newNode);
				}
			}
		}

		internal override void UpdateLabel()
		{
			Text = Autodesk.AutoCAD.Customization.Util.ReplaceNewLineWithSpace(Toolbar.Name);
		}

		/// <summary>
		/// Separator insertion, copy to ribbon panels, a new toolbar, a new flyout, rename/delete
		/// and duplicate/copy/paste are added to the menu in this order.
		/// </summary>
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new System.EventHandler(appendToolbarItemSeparator));
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_CopyToRibbonPanels", new EventHandler(cm_CopyToRibbonPanels_Click));
			addEditMenuItem(cm, "CM_NewToolbar", new System.EventHandler(cm_NewToolbar_Click));
			addEditMenuItem(cm, "CM_NewFlyout", new System.EventHandler(appendNewFlyout));
			addContextMenuRenameDelete(cm, new System.EventHandler(cm_Rename_Click), new System.EventHandler(cm_Remove_Click), false);
			addContextMenuDuplicateCopyPaste(cm);
		}

		private void appendToolbarItemSeparator(object sender, EventArgs e)
		{
			addToolbarItemSeparator(this, LastNode);
		}
		private void appendNewFlyout(object sender, EventArgs e)
		{
			addToolbarFlyout(this, LastNode);
		}

		private void Toolbar_Modified(object sender, EventArgs e)
		{
			// Rebuilds with reuse, which keeps existing child nodes and flyouts already marked as
			// circular.
			CUIToolbarNode.populateToolbarItems(this.Toolbar, this.mCUIFile, this, true);
		}
	}
}
