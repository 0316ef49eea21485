/*
 * Shows one quick access toolbar as a tree node whose Tag is the QuickAccessToolbar and whose
 * children are nodes for its ribbon items. The node listens to the toolbar's Modified event and
 * rebuilds its child list, keeping existing child nodes. Drag-over, command-list drop, paste and
 * clone all use RibbonControlAllowedInToolbar to decide which ribbon items may enter the toolbar.
 * Workspace editing is a paired mode: EnterPopulateWorkspaceMode moves the children into
 * mHiddenButtons and sets the check state, and ExitPopulateWorkspaceMode must follow to put them
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIQATToolbarNode : CUIContainerTreeNode
	{
		/// <summary>
		/// The base receives the toolbar as the node's tag and its Name as the label. The Modified
		/// subscription keeps the child nodes in step with later edits to the toolbar's items.
		/// </summary>
		public CUIQATToolbarNode(QuickAccessToolbar toolbar, CustomizationSection cuiFile) :
			base(cuiFile, toolbar, NodeTypes.ToolBar, TreeNodeImageIndex.QuickAccessToolbar, toolbar.Name, false)
		{
			((VersionableElement)QATToolbar).Modified += new EventHandler(Toolbar_Modified);
		}

		/// <summary>
		/// Returns null whenever Tag holds something other than a QuickAccessToolbar.
		/// </summary>
		internal QuickAccessToolbar QATToolbar
		{
			get
			{
				return Tag as QuickAccessToolbar;
			}
		}

		/// <summary>
		/// Holds the child nodes taken out during workspace mode until ExitPopulateWorkspaceMode
		/// adds them back in their original order.
		/// </summary>
		System.Collections.ArrayList mHiddenButtons = new System.Collections.ArrayList();
		/// <summary>
		/// Clearing Nodes leaves the toolbar as a single checkable entry while a workspace is
		/// edited; the removed nodes are kept so that they are not lost.
		/// </summary>
		public void EnterPopulateWorkspaceMode(Workspace ws)
		{
			foreach (TreeNode n in Nodes)
			{
				mHiddenButtons.Add(n);
			}

			Nodes.Clear();

			SetCustomizeWorkspaceModeCheckState(ws);
		}

		public void SetCustomizeWorkspaceModeCheckState(Workspace ws)
		{
			// The state stays 1 for a null workspace or one with no quick access toolbar. It
			// becomes 2 only when both the workspace toolbar's menu group and its ToolbarId match
			// this file's group name and this toolbar's ElementID.
			int state = 1;
			if (ws != null && ws.WorkspaceQuickAccessToolbar != null)
			{
				if (ws.WorkspaceQuickAccessToolbar.MenuGroup == CUIFile.MenuGroupName && ws.WorkspaceQuickAccessToolbar.ToolbarId == QATToolbar.ElementID)
				{
					state = 2;
				}
			}
			MSTreeView.SetCheckState(this, state, true);
		}

		public void ExitPopulateWorkspaceMode()
		{
			foreach (TreeNode n in mHiddenButtons)
			{
				Nodes.Add(n);
			}

			// The list is emptied so that a later Enter call does not add these nodes a second
			// time.
			mHiddenButtons.Clear();
			MSTreeView.SetCheckboxState(this, 0);
		}

		protected override bool OnDeleteElement()
		{
			// The toolbar is removed only when the parent node's tag is a
			// QuickAccessToolbarCollection that contains it. Workspace references are removed
			// first, while the toolbar is still in the collection. In any other case the method
			// returns false and nothing changes.
			QuickAccessToolbarCollection col = this.Parent.Tag as QuickAccessToolbarCollection;
			QuickAccessToolbar tbElement = this.QATToolbar;

			if (col != null && col.Contains(tbElement))
			{
				removeFromWorkspaces(tbElement);
				col.Remove(tbElement);

				return true;
			}

			return false;
		}

		internal override void OnDragOver(System.Windows.Forms.DragEventArgs e)
		{
			base.OnDragOver(e);

			// Only a drag that the base already accepted is checked further. The whole drop is
			// refused as soon as one dragged ribbon item fails the toolbar check. Dragged nodes
			// with other kinds of tags are not inspected here.
			if (e.Effect != System.Windows.Forms.DragDropEffects.None)
			{
				MultiSelectTreeview.DragDropNodes payLoad = e.Data.GetData(typeof(MultiSelectTreeview.DragDropNodes)) as MultiSelectTreeview.DragDropNodes;
				if (payLoad != null)
				{
					foreach (TreeNode n in payLoad.TreeNodes)
					{
						// Disable adding/moving a control that doesn't belong to Quick Access Toolbar/Panel
						if (n != null && n.Tag is RibbonItem)
						{
							RibbonItem item = n.Tag as RibbonItem;
							if (item != null && !CUIQATToolbarNode.RibbonControlAllowedInToolbar(item.Id))
							{
								e.Effect = System.Windows.Forms.DragDropEffects.None;
								return;
							}
						}
					}
				}
			}
		}

		internal override void OnCommandListDragOver(CommandList cmdList, ref System.Windows.Forms.DragDropEffects effect)
		{
			// Ribbon buttons can be added to the quick access toolbar except:
			// 1.  Ribbon Split Button cannot be added as children to the Quick Access Toolbar
			// 2.  Ribbon Commands (CUIRibbonCommandButtonNode/RibbonCommandButton) cannot be added to the Quick Access Toolbar
			if (cmdList == null || mCUIFile.ReadOnly || cmdList.Count < 1)
			{
				effect = System.Windows.Forms.DragDropEffects.None;
				return;
			}

			foreach (CommandListEntry cle in cmdList)
			{
				// Toolbar controls are always refused here. Ribbon controls are refused only when
				// the toolbar check fails. Plain command entries pass.
				if (cle.IsToolbarControl)
				{
					effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}
				else if (cle.IsRibbonControl && !RibbonControlAllowedInToolbar(cle.Uid))
				{
					effect = System.Windows.Forms.DragDropEffects.None;
					return;
				}
			}
		}

		// Ribbon buttons can be added to the quick access toolbar except:
		// 1.  Ribbon Split Button cannot be added as children to the Quick Access Toolbar
		// 2.  Ribbon Commands (CUIRibbonCommandButtonNode/RibbonCommandButton) cannot be added to the Quick Access Toolbar
		internal static Boolean RibbonControlAllowedInToolbar(String uid)
		{
			// When no ribbon control is found for the id, it is allowed (true). A
			// RibbonCommandButton is always refused. Any other control decides through its own
			// AllowInToolBar flag.
			Autodesk.Windows.RibbonItem riFound = Autodesk.AutoCAD.Internal.Windows.RibbonContent.GetRibbonControl(uid, false);
			if (riFound != null)
			{
				if (riFound is Autodesk.AutoCAD.Ribbon.RibbonCommandButton)
				{
					return false;
				}

				return riFound.AllowInToolBar;
			}

			return true;
		}

		internal override bool IsPasteAllowed()
		{
			// Any copied quick access toolbar node blocks the paste. Copied ribbon control nodes
			// must pass the toolbar check, although those with a null Control are skipped. Only
			// when all copied items pass does the base class decide.
			foreach (System.Windows.Forms.TreeNode tn in MainForm.mainTab.mCopiedItems)
			{
				if (tn is CUIQATToolbarNode)
				{
					return false;
				}
				else if (tn is CUIRibbonControlNode)
				{
					CUIRibbonControlNode rcNode = tn as CUIRibbonControlNode;
					if (rcNode.Control != null)
					{
						if (!CUIQATToolbarNode.RibbonControlAllowedInToolbar(((RibbonItem)rcNode.Control).Id))
						{
							return false;
						}
					}
				}
			}

			return base.IsPasteAllowed();
		}

		internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return toolbarClone(mCUIFile, this.QATToolbar, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		/// <summary>
		/// Only ribbon item nodes can be cloned into the toolbar; any other source yields null. The
		/// anchor is the insertion node's tag, with the flag set for every mode except Between, and
		/// the clone is placed relative to it in RibbonItems.
		/// </summary>
		internal static object toolbarClone(CustomizationSection cui, QuickAccessToolbar toolbar, CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUIRibbonItemNode ri = sourceNode as CUIRibbonItemNode;
			if (ri == null)
			{
				return null;
			}

			RibbonItem node_over = CUITreeNode.getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Between) as RibbonItem;
			RibbonItem item = ri.Item;

			return toolbar.RibbonItems.Clone(item, node_over);
		}

		internal static TreeNode commandListDrop(CustomizationSection cui, QuickAccessToolbar tb, TreeNode tbNode, CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			object overTag = CUITreeNode.getInsertionNodeTag(insertionNode, noMode != MultiSelectTreeview.NodeOverMode.Between);

			// When there is no insertion node and no tag, the first child's tag becomes the
			// anchor.
			if (overTag == null && insertionNode == null)
			{
				overTag = CUITreeNode.getFirstNodeTag(tbNode);
			}

			RibbonItem buttonClone = null;
			String buttonDisplayName = null;

			if (cle.IsRibbonControl)
			{
				//  cle.Uid = buttonId, exist in the RibbonPanel page
				//  checking for RibbonCommandButton, disallowed in Quick Access Toolbar
				if (!RibbonControlAllowedInToolbar(cle.Uid))
				{
					return null;
				}

				buttonClone = CUIRibbonContainerTreeNode.GetRibbonControl(tb, cle.Uid);
				if (buttonClone == null)
				{
					return null;
				}
				// The label falls back to CommandName when no display name is set. For example, a
				// null display name with command name LINE gives the text LINE.
				buttonClone.Text = buttonDisplayName = cle.CommandDisplayName == null ? cle.CommandName : cle.CommandDisplayName;
				buttonClone.Id = cle.Uid;
			}
			else
			{
				// Non-ribbon entries become a new RibbonCommandButton built from a cloned copy of
				// the entry's macro and named after that macro. A failed clone aborts the drop
				// with null.
				MenuMacro menuMacroClone = CUITreeNode.cloneMenuMacro(cui, cle.MenuMacro);
				if (menuMacroClone == null)
				{
					return null;
				}

				RibbonCommandButton button = new RibbonCommandButton(tb);
				button.CopyFrom(menuMacroClone.macro);
				button.Text = menuMacroClone.macro.Name;

				buttonClone = button;
			}

			if (buttonClone == null)
			{
				return null;
			}

			// IndexOf gives -1 for a null anchor or one that is not in the list, so the item is
			// appended. A found index inserts the item at that position, which pushes the anchor
			// down one place.
			int qatItemIndex = tb.RibbonItems.IndexOf(overTag as RibbonItem);
			if (qatItemIndex > -1 && qatItemIndex < tb.RibbonItems.Count)
			{
				tb.RibbonItems.Insert(qatItemIndex, buttonClone);
			}
			else
			{
				tb.RibbonItems.Add(buttonClone);
			}

			// NOTE:  MUST set the parent here, since otherwise operations that use the pathname (which includes
			// custName) will fail.
			buttonClone.Parent = tb;
			// After marking the toolbar modified, the child nodes must hold a node for buttonClone
			// before FindTreeNodeTag looks among tbNode's children. Toolbar_Modified rebuilds them
			// when the toolbar raises Modified.
			tb.SetIsModified();
			tb.FireModifiedEvent();

			MultiSelectTreeview tv = tbNode.TreeView as MultiSelectTreeview;
			return tv.FindTreeNodeTag(buttonClone, tbNode.Nodes);
		}

		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			// A drop onto the middle of this node uses its last child as the insertion node. Every
			// other mode passes null, which leads commandListDrop to anchor at the first child's
			// tag.
			TreeNode overNode = (MultiSelectTreeview.NodeOverMode.Middle == noMode ? CUITreeNode.getLastNode(this) : null);

			return commandListDrop(mCUIFile, this.QATToolbar, this, cle, overNode, noMode, macroAction);
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			// When the node is dropped among sibling toolbar nodes, the parent collection is
			// reordered. Otherwise the toolbar's own RibbonItems are reordered.
			if (insertionNode.GetType() == this.GetType())
			{
				//insert below a flyout or a toolbar  (parent is gMenu)
				return this.parentHandleReordering(nodes, insertionNode, insertAfter);
			}
			else
			{
				QuickAccessToolbar parentToolbar = this.Tag as QuickAccessToolbar;

				return reOrderingNodes(parentToolbar.RibbonItems, nodes, insertionNode, insertAfter);
			}
		}

		internal override void PopulateChildNodes()
		{
			CUIQATToolbarNode.populateQATToolbarItems(this.QATToolbar, this.mCUIFile, this, false);
		}

		internal static void populateQATToolbarItems(QuickAccessToolbar tb, CustomizationSection cui, CUITreeNode parent, Boolean reuseNode)
		{
			if (tb == null)
			{
				return;
			}

			// With reuseNode, existing children are indexed by tag, keeping the first node found
			// for each tag, and then detached. Items that are unchanged get their old node objects
			// back in the new order.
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

			// Children are rebuilt in RibbonItems order. Separators get separator nodes and other
			// ribbon items go through Create. Entries that are not RibbonItems and have no
			// reusable node are skipped.
			foreach (object obj in tb.RibbonItems)
			{
				RibbonItem item = obj as RibbonItem;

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
					if (item != null)
					{
						if (item is RibbonSeparator)
						{
							newNode = new CUIRibbonItemSeparatorNode(((RibbonSeparator)item), cui);
						}
						else
						{
							// call every time to avoid checking the exact type, e.g. CUIRibbonSplitButtonNode.
							newNode = CUIRibbonItemNode.Create(cui, item);
						}
					}
				}

				if (newNode != null)
				{
					parent.Nodes.Add(newNode);
					// Every added node fills in its own children, reused nodes included.
					newNode.PopulateChildNodes();
				}
			}
		}

		protected override void setNewName(string name)
		{
			if (this.QATToolbar != null)
				this.QATToolbar.Name = name;
		}

		internal override void UpdateLabel()
		{
			Text = Autodesk.AutoCAD.Customization.Util.ReplaceNewLineWithSpace(QATToolbar.Name);
		}

		/// <summary>
		/// Separator insertion, a new toolbar, a new dropdown, rename/delete and
		/// duplicate/copy/paste are added to the menu in this order.
		/// </summary>
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new System.EventHandler(appendToolbarItemSeparator));
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_New_QuickAccessToolbar", new System.EventHandler(cm_NewQATToolbar_Click));
			addEditMenuItem(cm, "CM_NewDropdown", new System.EventHandler(appendQATToolbarNewFlyout));
			addContextMenuRenameDelete(cm, new System.EventHandler(cm_Rename_Click), new System.EventHandler(cm_Remove_Click), false);
			addContextMenuDuplicateCopyPaste(cm);
		}

		private void appendToolbarItemSeparator(object sender, EventArgs e)
		{
			// The separator goes after the current last child.
			addQATToolbarItemSeparator(this, LastNode);
		}

		private void Toolbar_Modified(object sender, EventArgs e)
		{
			populateToolbarItems(this.QATToolbar, this.mCUIFile, this, true);
		}

		/// <summary>
		/// Rebuilds like populateQATToolbarItems but does not call PopulateChildNodes on the nodes
		/// it adds. The Modified handler uses it with reuseNode set to true.
		/// </summary>
		internal static void populateToolbarItems(QuickAccessToolbar tb, CustomizationSection cui, CUITreeNode parent, Boolean reuseNode)
		{
			if (tb == null)
			{
				return;
			}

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

			foreach (object obj in tb.RibbonItems)
			{
				RibbonItem item = obj as RibbonItem;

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
					if (item != null)
					{
						if (item is RibbonSeparator)
						{
							newNode = new CUIRibbonItemSeparatorNode(((RibbonSeparator)item), cui);
						}
						else
						{
							// call every time to avoid checking the exact type, e.g. CUIRibbonSplitButtonNode.
							newNode = CUIRibbonItemNode.Create(cui, item);
						}
					}
				}

				if (newNode != null)
				{
					parent.Nodes.Add(newNode);
				}
			}
		}

		/// <summary>
		/// Ribbon item nodes may be dropped in as children, while another quick access toolbar node
		/// may only be dropped as a sibling.
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIQATToolbarNode), AllowedDropType.Sibling),
		};
	}
}
