/*
 * Builds and edits the tree nodes for pull-down menus, shortcut menus, submenus, menu items and
 * separators in a customization editor. Each node keeps its model element in Tag: a PopMenu, a
 * PopMenuRef, a PopMenuItem, a WorkspacePopMenu or a PopMenuCollection. populateMenuItems walks a
 * menu's PopMenuItems and recurses into submenus, which resolve their PopMenuRef through
 * getPopMenu. Drag-drop cloning, command-list drops, reordering and deletion each change the model
 * collections that back the tree. Workspace populate mode hides a menu's children until
 * ExitPopulateWorkspaceMode puts them back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public class CUIMenuNode : CUIContainerTreeNode
	{
		/// <summary>
		/// Items and separators can only be dropped into a menu, and other top-level menus only
		/// beside it. Submenus can be dropped either way.
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIMenuItemNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIMenuItemSeparatorNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUISubMenuNode), AllowedDropType.Both)
		};

		/// <summary>
		/// Holds the child nodes taken out by EnterPopulateWorkspaceMode, kept in their original
		/// order so that ExitPopulateWorkspaceMode can re-add the same node objects.
		/// </summary>
		ArrayList mHiddenItems = new ArrayList();

		protected CUIMenuNode(CustomizationSection cuiFile,
			Object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex,
			string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{
		}

		/// <summary>
		/// When a file label is given it goes in parentheses after the display name: a DisplayName
		/// of "File" with fileLabel "acad" gives "File (acad)".
		/// </summary>
		public CUIMenuNode(PopMenu popMenu, CustomizationSection cuiFile, string fileLabel)
			: base(cuiFile, popMenu, NodeTypes.Menu, TreeNodeImageIndex.MenuOrSubMenu, null, false)
		{
			if (fileLabel != null)
				Text = popMenu.DisplayName + " (" + fileLabel + ")";
			else
				Text = popMenu.DisplayName;
		}

		public PopMenu PopMenu
		{
			get
			{
				return Tag as PopMenu;
			}
		}
		
		/// <summary>
		/// Hides all children and marks the node indeterminate when the workspace has an entry for
		/// this menu. An entry counts only if its menu group equals this file's group name, its
		/// PopMenuID equals this menu's ElementID, and its Display is 1. The node must later get
		/// ExitPopulateWorkspaceMode, or the hidden children stay detached.
		/// </summary>
		public void EnterPopulateWorkspaceMode(Workspace ws)
		{
			foreach (TreeNode node in this.Nodes)
			{
				mHiddenItems.Add(node);
			}
			// The children are first copied into mHiddenItems and only then cleared, because a
			// collection cannot be changed while it is being enumerated, and the kept references
			// are what Exit restores.
			this.Nodes.Clear();
			
			PopMenu pm = this.Tag as PopMenu;
			foreach (WorkspacePopMenu menu in ws.WorkspacePopMenus)
			{
				if ((menu.MenuGroup == this.CUIFile.MenuGroupName) && (menu.PopMenuID == pm.ElementID) &&(menu.Display == 1))
				{
					MSTreeView.SetCheckState(this, CheckState.Indeterminate, true);
				}
			}
		}
		
		/// <summary>
		/// Re-adds the stashed children in the order they were stashed, empties the stash, and
		/// hides the checkbox again.
		/// </summary>
		public void ExitPopulateWorkspaceMode()
		{
			foreach (TreeNode node in mHiddenItems)
			{
				this.Nodes.Add(node);
			}
			mHiddenItems.Clear();
			MSTreeView.SetCheckboxState(this, CheckboxState.Hidden);
		}
		
		internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, 
										ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return menuClone(this, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		/// <summary>
		/// Shared by CUIMenuNode and CUISubMenuNode. The target may hold either a PopMenu or a
		/// PopMenuRef, so a reference is first resolved to the PopMenu it names, and the clone is
		/// put into that menu's items.
		/// </summary>
		internal static Object menuClone(CUITreeNode node, CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode,
											ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CustomizationSection thisFile = node.CUIFile;
			PopMenu popMenu = node.Tag as PopMenu;
			PopMenuRef popMenuRef = node.Tag as PopMenuRef;
			if (popMenuRef != null)
				popMenu = node.CUIFile.getPopMenu(popMenuRef.MenuReference) as PopMenu;

			CUISubMenuNode subMenuNode = sourceNode as CUISubMenuNode;
			CUIMenuItemNode menuItemNode = sourceNode as CUIMenuItemNode;
			CUIMenuItemSeparatorNode menuItemSeparatorNode = sourceNode as CUIMenuItemSeparatorNode;
			CUIMenuNode menuNode = sourceNode as CUIMenuNode;
			
			// A drop onto the target node itself gives no insertion object. Otherwise the tag of
			// the node under the cursor is used, and any mode other than Top asks
			// getInsertionNodeTag for the position after it.
			Object insertionObj = nodeOver != node ? getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Top) : null;
			CustomizationSection sourceFile = sourceNode.CUIFile;
			CustomizationElement newElement = null;
			if (subMenuNode != null)
			{
				newElement = popMenu.PopMenuItems.Clone(subMenuNode.Tag as PopMenuRef, insertionObj as PopMenuItemBase);
			}
			else if ((menuItemNode != null) || (menuItemSeparatorNode != null))
			{
				// A separator's tag is also a PopMenuItem, so separators and commands are cloned
				// the same way.
				PopMenuItem popMenuItem = menuItemNode != null ? menuItemNode.Tag as PopMenuItem : menuItemSeparatorNode != null ? menuItemSeparatorNode.Tag as PopMenuItem : null;
				newElement = popMenu.PopMenuItems.Clone(popMenuItem, insertionObj as PopMenuItemBase);
			}
			else if (menuNode != null)//for root menu clone
			{
				// A top-level menu dropped into a menu becomes a submenu. The menu is cloned into
				// the group's PopMenus with its aliases emptied, and a PopMenuRef to the clone is
				// then placed at the insertion index in the target menu.
				PopMenu pm = thisFile.MenuGroup.PopMenus.Clone(menuNode.PopMenu, null, ref cAction);
				pm.Aliases = new string[0];
				int index = popMenu.PopMenuItems.IndexOf(insertionObj as PopMenuItemBase);
				newElement = new PopMenuRef(pm, popMenu, index);
				//copy the UI string from base menu
				if (menuNode.PopMenu.TopLevelMenu == false)
					pm.Name = menuNode.PopMenu.Name;
				//configure workspaces
				menuNode.addToWorkspaces(pm);
			}
			
			// Null when the source is none of the four handled node types.
			return newElement;
		}

		/// <summary>
		/// Adds a command from the command list as a new menu item. Control entries, and macros
		/// that cloneMenuMacro cannot produce, give null and add nothing. The model item and the
		/// tree node are created at the same index, so the tree order stays equal to the order of
		/// PopMenuItems.
		/// </summary>
		internal static TreeNode commandListDrop(CustomizationSection cui, PopMenu popMenu, TreeNode pmNode, CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			if (cle.Source == CommandList.kControl )
				return null;
				
			MenuMacro mm = cloneMenuMacro(cui, cle.MenuMacro);
			if (mm == null)
				return null;
			
			TreeNode iNode = getInsertionNode(insertionNode, noMode != MultiSelectTreeview.NodeOverMode.Top);
			// With no insertion node at all the first child is used. For a menu with three
			// children, iNode becomes child 0 and the item is inserted at index 0.
			if (iNode == null && insertionNode == null)
				iNode = pmNode.FirstNode;
			// If an insertion node was given but no position was resolved from it, Middle appends
			// at the end (index equals the child count) and the other modes insert at 0.
			int index = iNode != null ? iNode.Index : noMode == MultiSelectTreeview.NodeOverMode.Middle ? pmNode.Nodes.Count : 0;
			TreeNode node = new CUIMenuItemNode(new PopMenuItem(mm, mm.macro.Name, iNode != null ? iNode.Tag as PopMenuItemBase : null, popMenu, index), cui);
			pmNode.Nodes.Insert(index, node);
			return node;
		}
		
		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			// A Middle drop onto the menu itself passes the last child as the insertion node, so
			// the command goes at the end. Top and Bottom pass null.
			return commandListDrop(this.mCUIFile, this.Tag as PopMenu, this, cle, (MultiSelectTreeview.NodeOverMode.Middle == noMode) ? getLastNode(this) : null, noMode, macroAction);
		}				

		/// <summary>
		/// If the insertion node is of this same menu type, the nodes are being moved among sibling
		/// menus and the parent handles it. Otherwise they are reordered inside this menu's items.
		/// </summary>
		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			if (insertionNode.GetType() == this.GetType())
				return parentHandleReordering(nodes, insertionNode, insertAfter);
			PopMenu popMenu =  Tag as PopMenu;
			return reOrderingNodes(popMenu.PopMenuItems, nodes, insertionNode, insertAfter);
		}

		internal override void PopulateChildNodes()
		{
			populateMenuItems(this.Tag as PopMenu, this.mCUIFile, this, false);
		}
		
		internal override void rePopulateChildNodes()
		{
			populateMenuItems(this.Tag as PopMenu, this.mCUIFile, this, true);
		}
		
		/// <summary>
		/// Climbs the ancestors while they are CUIMenuNode instances and returns true when one of
		/// them has the submenu's PopMenu as its Tag. The climb stops at the first ancestor of any
		/// other type, which includes CUISubMenuNode, since that class does not derive from
		/// CUIMenuNode.
		/// </summary>
		internal static bool IsCircularReference(CUISubMenuNode men, CUITreeNode tbItemNode)
		{
			if (tbItemNode == null)
				return false;
			CUIMenuNode menNode = tbItemNode as CUIMenuNode;
			if (menNode == null)
				return false;
			if (menNode.Tag == men.PopMenu)
				return true;
			
			return IsCircularReference(men, menNode.Parent as CUITreeNode);
		}
		
		/// <summary>
		/// Rebuilds the children of parent from popMenu.PopMenuItems in model order. With reuseNode
		/// true, the existing nodes are indexed by Tag first and kept when their element is still
		/// present. A null menu leaves the node untouched.
		/// </summary>
		internal static void populateMenuItems(PopMenu popMenu, CustomizationSection cui, CUITreeNode parent, bool reuseNode)
		{
			if (popMenu == null)
				return;
			Hashtable dic = null;
			if (reuseNode)
			{
				dic = new Hashtable();
				foreach (CUITreeNode node in parent.Nodes)
				{
					// When two children share a tag, the first one is kept and the other is
					// dropped when the nodes are cleared.
					if (!dic.ContainsKey(node.Tag))
						dic.Add(node.Tag, node) ;
				}
				parent.Nodes.Clear();
			}
				
			ArrayList tmp = new ArrayList();
			foreach (Object obj in popMenu.PopMenuItems)
			{
				PopMenuItem mi = obj as PopMenuItem;
				PopMenuRef mr = obj as PopMenuRef;
				CUITreeNode node = null;
				// A reused node keeps its own subtree and is not repopulated here.
				if (reuseNode && (dic != null) && dic.Contains(obj))
				{
					node = dic[obj] as CUITreeNode;
				}
				if (node == null)
				{
					if (mi != null)
					{
						if (mi.IsSeparator)
							node = new CUIMenuItemSeparatorNode(mi, cui);
						else
							node = new CUIMenuItemNode(mi, cui);
					}
					else if (mr != null)
					{
						// A reference whose menu cannot be resolved gets no node and is skipped.
						PopMenu pm = cui.getPopMenu(mr.MenuReference);
						if (pm == null)
							continue;
						node = new CUISubMenuNode(mr, cui);
						// The submenu's children are filled only when its menu does not already
						// appear among the menu ancestors checked by IsCircularReference. This
						// stops endless recursion when a menu refers to itself.
						if (!IsCircularReference(node as CUISubMenuNode, parent))
							node.PopulateChildNodes();
					}				
				}
				if (node != null)
					tmp.Add(node);
			}
			// All nodes are added in one AddRange after the loop, so the collection is not grown
			// one node at a time.
			parent.Nodes.AddRange((TreeNode[])tmp.ToArray(typeof(TreeNode)));
		}

		/// <summary>
		/// Removes the menu from the workspaces before removing it from its parent collection.
		/// Returns false when the parent's tag is not a PopMenuCollection or does not contain this
		/// menu.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			PopMenuCollection popMenus = this.Parent.Tag as PopMenuCollection;
			PopMenu popMenu = this.Tag as PopMenu ;
			if (popMenus != null && popMenus.Contains(popMenu))
			{
				removeFromWorkspaces(popMenu);
				popMenus.Remove(popMenu);
				return true;
			}
			return false;
		}

		protected override void setNewName(string name)
		{
			PopMenu pm = Tag as PopMenu;
			if (pm != null)
				pm.Name = name;
		}

		protected override string getName()
		{
			return (Tag as PopMenu).Name;
		}

		internal override void UpdateLabel()
		{
			PopMenu pm = Tag as PopMenu  ;
			this.Text = Util.ReplaceNewLineWithSpace(pm.DisplayName);
		}

		/// <summary>
		/// Compares names ignoring case, so "File" matches an existing "file". Only menus with a
		/// PopAlias count, which keeps shortcut-only menus from blocking a name.
		/// </summary>
		protected override bool itemExist(string name)
		{
			foreach (PopMenu pm in (Parent.Tag as PopMenuCollection))
				if (String.Compare(pm.Name, name, StringComparison.OrdinalIgnoreCase) == 0 && pm.PopAlias != null)
					return true;
			return false;
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new EventHandler(appendMenuItemSeparator));
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewMenu", new EventHandler(cm_NewMenu_Click));
			addEditMenuItem(cm, "CM_NewSub_menu", new EventHandler(appendSubMenu));
				
			addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), false);
			// add Duplicate , copy and paste
			addContextMenuDuplicateCopyPaste(cm);
		}
		
		private void appendSubMenu(Object sender, EventArgs e)
		{
			addSubMenu(this, LastNode);
		}

		protected void appendMenuItemSeparator(Object sender, EventArgs e)
		{
			addMenuItemSeparator(this, LastNode);
		}

	}

	/// <summary>
	/// A menu entry under a workspace. Its Tag is a WorkspacePopMenu, and it can only sit beside
	/// other menus.
	/// </summary>
	class CUIWSMenuNode : CUIItemTreeNode
	{
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIWSMenuNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Sibling)
		};

		public CUIWSMenuNode(WorkspacePopMenu workspacePopMenu, CustomizationSection cuiFile)
			: base(cuiFile, workspacePopMenu, NodeTypes.Menu, TreeNodeImageIndex.MenuOrSubMenu, null, false)
		{
		}

		internal WorkspacePopMenu WorkspacePopMenu
		{
			get
			{
				return Tag as WorkspacePopMenu;
			}
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

		/// <summary>
		/// Appends a menu-group suffix when the entry's group is set and differs, ignoring case,
		/// from the section's own group. It then fires the modified event on the workspace, which
		/// is taken to be the tag of the grandparent node.
		/// </summary>
		internal override void UpdateLabel()
		{
			string menuGroup = this.WorkspacePopMenu.MenuGroup;
			if((!string.IsNullOrEmpty(menuGroup)) && (string.Compare(WorkspacePopMenu.CustomizationSection.MenuGroup.Name, menuGroup, StringComparison.OrdinalIgnoreCase) != 0))
				Text = string.Format(LocalResources.GetString("TV_MenuGroup_Suffix"), Text, menuGroup);
			if (this.Parent != null)
			{
				Workspace ws = this.Parent.Parent.Tag as Workspace;
				if (ws != null)
				{
					((VersionableElement)ws).FireModifiedEvent();
				}
			}
		}

		/// <summary>
		/// While the tree overrides context menus (populate mode) the only choice is to exit that
		/// mode. Otherwise the only choice is Remove.
		/// </summary>
		public override void OnShowContextMenu(Point loc)
		{
			ContextMenuStrip cm;
			if (MSTreeView.OverrideContextMenu)
			{
				cm = new ContextMenuStrip();
				addMenuItem(cm, "CM_ExitPopulateWorkspace", new EventHandler(this.cm_ExitWorkspaceMode));
			}
			else
			{
				cm = new ContextMenuStrip();
				addEditMenuItem(cm, "CM_Remove", new EventHandler(this.removeFromWS));
			}
			cm.Show(TreeView, loc);
		}

		/// <summary>
		/// Hides the entry by setting Display to 0 instead of deleting it from the workspace. It
		/// then bumps the workspace revision and drops the node from the tree.
		/// </summary>
		private void removeFromWS(Object sender, EventArgs e)
		{
			this.WorkspacePopMenu.Display = 0;
			Workspace ws = this.Parent.Parent.Tag as Workspace;
			if (ws != null)
			{
				((VersionableElement)ws).UpdateRevision();
			}
			this.Parent.Nodes.Remove(this);
		}
	}

	/// <summary>
	/// Container node for the shortcut menus of a PopMenuCollection. It starts lazy, so its
	/// children are built only on demand.
	/// </summary>
	public class CUIShortcutMenusNode : CUIContainerTreeNode
	{
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIShortcutMenuNode), AllowedDropType.Child)
		};

		public CUIShortcutMenusNode(PopMenuCollection popMenus, CustomizationSection cuiFile)
			: base(cuiFile, popMenus, NodeTypes.ShortcutMenus, TreeNodeImageIndex.ShortcutMenus, "TV_ShortcutMenus", true)
			
		{
			mLazyLoad = true;
		}

		/// <summary>
		/// While mLazyLoad is set, only a placeholder node is created. After that, a child is made
		/// for each menu with a ShortcutAlias, and each child is filled right away.
		/// </summary>
		internal override void PopulateChildNodes()
		{
			if (mLazyLoad)
			{
				createLazyNode();
				return;
			}
			PopMenuCollection popMenus = this.Tag as PopMenuCollection;
			if (popMenus != null)
			{
				foreach (PopMenu pm in popMenus)
				{
					if (pm.ShortcutAlias != null)
					{
						CUIShortcutMenuNode node1 = new CUIShortcutMenuNode(pm, this.mCUIFile);
						this.Nodes.Add(node1);
						node1.PopulateChildNodes();
					}
				}
			}
		}

		/// <summary>
		/// Only shortcut-menu sources are cloned. The clone goes into the group's PopMenus and is
		/// added to the workspaces, and any other source gives null.
		/// </summary>
		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, 
											ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUIShortcutMenuNode men = sourceNode as CUIShortcutMenuNode;

			CustomizationSection sourceFile = sourceNode.CUIFile;
			CustomizationElement newElement = null;
			if (men != null)
			{
				newElement = this.mCUIFile.MenuGroup.PopMenus.Clone(men.PopMenu, null, ref cAction);
				addToWorkspaces(newElement);
			}
			return newElement;
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			PopMenuCollection popMenus = this.Tag as PopMenuCollection;

			return reOrderingNodes(popMenus, nodes, insertionNode, insertAfter);
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewShortcutMenu", new EventHandler(cm_NewMenu_Click));

			// add Duplicate , copy and paste
			addContextMenuDuplicateCopyPaste(cm);
		}
	}


	/// <summary>
	/// Unlike a pull-down menu, a shortcut menu accepts CUIMenuNode drops as children, which
	/// menuClone turns into submenus. Only other shortcut menus may be dropped beside it.
	/// </summary>
	public class CUIShortcutMenuNode : CUIMenuNode
	{
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIMenuItemNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIMenuItemSeparatorNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIShortcutMenuNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUISubMenuNode), AllowedDropType.Child)
		};

		public CUIShortcutMenuNode(PopMenu popMenu, CustomizationSection cuiFile)
			:
			base(cuiFile, popMenu, NodeTypes.ShortcutMenu, TreeNodeImageIndex.ShortcutMenu, null, false)
		{
			// The base is given no label, so the text comes from the menu's DisplayName here.
			this.UpdateLabel();
		}

		protected override bool itemExist(string name)
		{
			// Same name check as the base class, but only menus with a ShortcutAlias count as
			// taken.
			foreach (PopMenu pm in (Parent.Tag as PopMenuCollection))
				if (String.Compare(pm.Name, name, StringComparison.OrdinalIgnoreCase) == 0 && pm.ShortcutAlias != null)
					return true;
			return false;
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new EventHandler(appendMenuItemSeparator));
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewMenu", new EventHandler(cm_NewMenu_Click));
			addEditMenuItem(cm, "CM_NewSub_menu", new EventHandler(appendSubMenu));

			addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), false);
			// add Duplicate , copy and paste
			addContextMenuDuplicateCopyPaste(cm);
		}

		private void appendSubMenu(Object sender, EventArgs e)
		{
			addSubMenu(this, LastNode);
		}
	}

	/// <summary>
	/// A submenu inside a menu. Its Tag is a PopMenuRef, and the menu it names is looked up again
	/// on every use.
	/// </summary>
	class CUISubMenuNode : CUIContainerTreeNode
	{
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIMenuItemNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIMenuItemSeparatorNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUISubMenuNode), AllowedDropType.Both)
		};

		public CUISubMenuNode(PopMenuRef popRef, CustomizationSection cuiFile)
			: base(cuiFile, popRef, NodeTypes.Menu, TreeNodeImageIndex.MenuOrSubMenu, null, false)
		{
		}

		/// <summary>
		/// Resolves through getPopMenu on each access and can be null when the reference does not
		/// resolve.
		/// </summary>
		internal PopMenu PopMenu
		{
			get
			{
				PopMenuRef popRef = Tag as PopMenuRef;
				return mCUIFile.getPopMenu(popRef.MenuReference);
			}
		}

		internal override void PopulateChildNodes()
		{
			populateChildNodes(false);
		}

		internal override void rePopulateChildNodes()
		{
			populateChildNodes(true);
		}
		/// <summary>
		/// An unresolved reference leaves both the label and the children unchanged.
		/// </summary>
		private void populateChildNodes(bool reuseNodes)
		{
			PopMenuRef popRef = this.Tag as PopMenuRef;
			PopMenu popMenu = this.mCUIFile.getPopMenu(popRef.MenuReference);
			if (popMenu != null)
			{
				this.UpdateLabel();
				CUIMenuNode.populateMenuItems(popMenu, this.mCUIFile, this, reuseNodes);
			}
		}

		/// <summary>
		/// A Top drop on the first child is passed to the parent as a Bottom drop. Every other drop
		/// goes into the menu this submenu refers to, with Middle appending after the last child.
		/// </summary>
		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			if (Index == 0 && noMode == MultiSelectTreeview.NodeOverMode.Top)
				return parentHandleCommandListDrop(cle, insertionNode,
						MultiSelectTreeview.NodeOverMode.Bottom, macroAction);
			return CUIMenuNode.commandListDrop(this.mCUIFile, this.PopMenu, this, cle, (MultiSelectTreeview.NodeOverMode.Middle == noMode) ? getLastNode(this) : null, noMode, macroAction);
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			// An insertion node outside this submenu's direct children means the move belongs to
			// an outer level, so the parent handles it.
			if (!this.Nodes.Contains(insertionNode))
				return parentHandleReordering(nodes, insertionNode, insertAfter);
			return reOrderingNodes(this.PopMenu.PopMenuItems, nodes, insertionNode, insertAfter);

		}

		protected override void setNewName(string name)
		{
			PopMenu pm = this.PopMenu;
			if (pm != null)
				pm.Name = name;
		}

		protected override string getName()
		{
			return this.PopMenu.Name;
		}

		internal override void UpdateLabel()
		{
			PopMenu pm = this.PopMenu;
			this.Text = Util.ReplaceNewLineWithSpace(pm.DisplayName);
		}
		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, 
											 ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return CUIMenuNode.menuClone(this, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		/// <summary>
		/// Removes the referenced menu from its owner's PopMenus and then the reference from the
		/// parent menu's items, resolving either tag through getPopMenu when it is a PopMenuRef.
		/// Returns true only when the reference was found in the parent's items.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			PopMenu popMenu = this.Parent.Tag as PopMenu ;
			PopMenuRef popMenuRef = this.Parent.Tag as PopMenuRef ;
			if(popMenuRef != null)
			{
				popMenu = this.mCUIFile.getPopMenu(popMenuRef.MenuReference);
			}
			PopMenu subMenu =  this.Tag as PopMenu ;
			PopMenuRef subpopMenuRef = this.Tag as PopMenuRef ;
			if(subpopMenuRef != null)
			{
				subMenu = this.mCUIFile.getPopMenu(subpopMenuRef.MenuReference);
			}
			if (subMenu != null && subMenu.Parent.PopMenus.Contains(subMenu))
				subMenu.Parent.PopMenus.Remove(subMenu);

			if (popMenu != null && popMenu.PopMenuItems.Contains(this.Tag as PopMenuItemBase))
			{
				popMenu.PopMenuItems.Remove(this.Tag as PopMenuItemBase);
				return true;
			}
			return false;
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new EventHandler(appendMenuItemSeparator));
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewMenu", new EventHandler(cm_NewMenu_Click));
			addEditMenuItem(cm, "CM_NewSub_menu", new EventHandler(appendSubMenu));
			addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), false);
			// add Duplicate , copy and paste
			addContextMenuDuplicateCopyPaste(cm);
		}

		private void appendSubMenu(Object sender, EventArgs e)
		{
			addSubMenu(this, LastNode);
		}

		protected void appendMenuItemSeparator(Object sender, EventArgs e)
		{
			addMenuItemSeparator(this, LastNode);
		}
	}

	/// <summary>
	/// A leaf command in a menu. Cloning, reordering and command drops are all passed to the parent
	/// menu.
	/// </summary>
	class CUIMenuItemNode : CUIItemTreeNode
	{
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIMenuItemNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIMenuItemSeparatorNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUISubMenuNode), AllowedDropType.Sibling)
		};

		protected CUIMenuItemNode(CustomizationSection cuiFile,
			Object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex,
			string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{
		}

		public CUIMenuItemNode(PopMenuItem menuItem, CustomizationSection cuiFile)
			: base(cuiFile, menuItem, NodeTypes.ToolStripMenuItem, TreeNodeImageIndex.Command, null, false)
		{
			this.UpdateLabel();
		}

		internal PopMenuItem PopMenuItem
		{
			get
			{
				return Tag as PopMenuItem;
			}
		}

		internal override void UpdateLabel()
		{
			this.Text = Util.ReplaceNewLineWithSpace(this.PopMenuItem.DisplayName);
		}

		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode,
											 ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		internal override void cm_Paste_Click(Object sender, EventArgs e)
		{
			DoPaste(sender, e, true);
		}

		/// <summary>
		/// A command dropped on an item goes into the item's parent menu, resolving a PopMenuRef
		/// parent to its menu first.
		/// </summary>
		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			PopMenu popMenu = this.Parent.Tag as PopMenu ;
			PopMenuRef popMenuRef = this.Parent.Tag as PopMenuRef ;
			if(popMenuRef != null)
			{
				popMenu = this.mCUIFile.getPopMenu(popMenuRef.MenuReference);
			}
			return CUIMenuNode.commandListDrop(this.mCUIFile, popMenu, this.Parent, cle, insertionNode, noMode, macroAction);
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_InsertSeparator", new EventHandler(insertMenuItemSeparator));
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewMenu", new EventHandler(cm_NewMenu_Click));
			addEditMenuItem(cm, "CM_NewSub_menu", new EventHandler(appendSubMenu));

			// The rename handler is null, so this context menu only offers remove.
			addContextMenuRenameDelete(cm, null, new EventHandler(cm_Remove_Click), true);
			// add Duplicate , copy and paste
			addContextMenuDuplicateCopyPaste(cm);
		}

		private void appendSubMenu(Object sender, EventArgs e)
		{
			// The new submenu and separator are placed in the parent menu relative to this item,
			// not inside it.
			addSubMenu(CUIParent, this);
		}

		private void insertMenuItemSeparator(Object sender, EventArgs e)
		{
			addMenuItemSeparator(CUIParent, this);
		}

		/// <summary>
		/// Removes the item from its parent menu's items when it is found there. It returns true
		/// whether or not it was found.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			PopMenu popMenu = this.Parent.Tag as PopMenu ;
			PopMenuRef popMenuRef = this.Parent.Tag as PopMenuRef ;
			if(popMenuRef != null)
			{
				popMenu = this.mCUIFile.getPopMenu(popMenuRef.MenuReference);
			}
			if (popMenu != null && this.Tag != null && popMenu.PopMenuItems.Contains(this.Tag as PopMenuItemBase))
			{
				popMenu.PopMenuItems.Remove(this.Tag as PopMenuItemBase);
				return true;
			}
			return true;
		}
	}

	/// <summary>
	/// Separator node labelled "--". populateMenuItems creates it when a PopMenuItem reports
	/// IsSeparator, and it otherwise behaves like a menu item.
	/// </summary>
	class CUIMenuItemSeparatorNode : CUIMenuItemNode
	{
		protected CUIMenuItemSeparatorNode(CustomizationSection cuiFile,
			Object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex,
			string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{
		}

		public CUIMenuItemSeparatorNode(PopMenuItem menuItem, CustomizationSection cuiFile)
			: base(cuiFile, menuItem, NodeTypes.MenuItemSeparator, TreeNodeImageIndex.Command, "--", false)
		{
		}
	}
}
