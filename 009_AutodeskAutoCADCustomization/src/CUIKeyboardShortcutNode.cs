/*
 * Tree nodes for the keyboard part of a customization file: a lazily populated root that holds a
 * shortcut-keys container and a temporary-overrides container, the shortcut-keys container, and
 * the individual shortcut key nodes. Each node's Tag is the element it edits, either an
 * accelerator collection or a MenuAccelerator. Tree edits such as clone, drop, reorder, delete and
 * rename are applied to those elements through the CustomizationSection in mCUIFile. Clone
 * requests reaching the root are routed to the matching container, which calls the shared
 * cloneShortcutKey helper, and key nodes hand drops and reorders to their parent. Creating a
 * temporary override also registers a ShortcutsEntry in the main tab's ShortcutsGroup.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIKeyboardMenuNode.
	/// </summary>
	class CUIKeyboardCommonNode : CUIContainerTreeNode
	{
		protected CUIKeyboardCommonNode( CustomizationSection cuiFile, object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex, string labelOrResourceId, bool isResourceId)
			: base( cuiFile, tag, nodeType,imageIndex,labelOrResourceId,isResourceId)
		{
		}

		/// <summary>
		/// Shared by the keyboard root and the shortcut-keys container. The New Temporary Override
		/// item always targets the temporary-override keys node found in the tree, not this node.
		/// </summary>
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewTemporaryOverride", new EventHandler(cm_NewTemporaryOverride_Click));
			addContextMenuRenameDelete(cm, null, null, false);
			addContextMenuDuplicateCopyPaste(cm);
		}

		/// <summary>
		/// Does nothing when the tree has no temporary-override keys node for this file.
		/// </summary>
		private void cm_NewTemporaryOverride_Click(object sender, System.EventArgs e)
		{
			CustomizationSection cui = CUIFile;
			CUITreeNode parentKeyNode = MSTreeView.FindTemporaryOverrideKeysNode(cui);
			if (parentKeyNode != null)
				CreateTemporaryOverride(cui, parentKeyNode);
		}

		/// <summary>
		/// Creates the override with a fresh macro and appends its node as the last child of
		/// parentNode. insertAfterNode gets null when there are no children, otherwise the node at
		/// index count-1; for example, with 3 children it gets nodecol[2]. The override is then
		/// registered in the shortcuts group as unassigned, and a label edit starts on the new
		/// node.
		/// </summary>
		public static void CreateTemporaryOverride(CustomizationSection cui, CUITreeNode parentNode)
		{
			MenuGroup mg = cui.MenuGroup;
			TemporaryOverride tempOverride = new TemporaryOverride(mg, cui.CreateNewMenuMacro());
			CUITemporaryOverrideNode tempOverrideNode = new CUITemporaryOverrideNode(tempOverride, cui);
			TreeNodeCollection nodecol = parentNode.Nodes;
			int ct = nodecol.Count;
			CUITreeNode.insertAfterNode(nodecol, tempOverrideNode, (ct == 0) ? null : nodecol[ct-1]);

			// add to shortcutsEntryBindings
			ShortcutsEntry se = new ShortcutsEntry(cui, tempOverride, ((CustomizationElement)tempOverride).ElementID, tempOverride.Name, "", new ShortcutsFilter( ShortcutsGroup.Type.TemporaryOverride, ShortcutsGroup.Status.Unassigned));
			MainForm.mainTab.ShortcutsGroup.Add(se);
			// Runs after Add and before ScrollToSingleUid, so the entries passed back for the
			// temporary-override type already include the new entry.
			MainForm.mainTab.ShortcutsGroup.SetEntries( MainForm.mainTab.ShortcutsGroup.Entries, ShortcutsGroup.Type.TemporaryOverride);
			//show list view
			MainForm.mainTab.ShortcutsGroup.ScrollToSingleUid(tempOverrideNode.UidPair);
			// Both the shortcuts list and the tree are brought to the new override before label
			// editing starts.
			tempOverrideNode.EnsureVisible();

			//start label edit on temp override node
			startLabelEdit2(tempOverrideNode);
		}
	}

	class CUIKeyboardShortCutsNode : CUIKeyboardCommonNode
	{
		/// <summary>
		/// Empty table: nothing may be dragged onto the keyboard root itself.
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
													  {
													  };

		public CUIKeyboardShortCutsNode(AcceleratorCollection accls, CustomizationSection cuiFile )
			: base( cuiFile, accls, NodeTypes.KeyboardShortCuts,TreeNodeImageIndex.KeyboardShortCuts,"TV_KeyboardShortcuts",true)
		{
			// While mLazyLoad is set, PopulateChildNodes only calls createLazyNode and builds no
			// real children.
			mLazyLoad = true;
		}

		/// <summary>
		/// Adds the two containers in a fixed order, shortcut keys first and then temporary
		/// overrides. Each is added only if the menu group has that collection, and each is
		/// populated right after it is added.
		/// </summary>
		internal override void PopulateChildNodes()
		{
			if ( mLazyLoad)
			{
				createLazyNode();
				return;
			}
			if ( mCUIFile.MenuGroup.Accelerators != null )
			{
				CUIShortcutKeysNode keyNode = new CUIShortcutKeysNode( mCUIFile.MenuGroup.Accelerators, mCUIFile );
				Nodes.Add( keyNode);
				keyNode.PopulateChildNodes();
			}
			if ( mCUIFile.MenuGroup.TemporaryOverrides != null )
			{	
				CUITemporaryOverridesNode tempOverrideNode = new CUITemporaryOverridesNode( mCUIFile.MenuGroup.TemporaryOverrides, mCUIFile );
				Nodes.Add( tempOverrideNode);
				tempOverrideNode.PopulateChildNodes();
			}
		}

		/// <summary>
		/// Routes a clone to the container that matches the source node type, found among this
		/// node's children by its localized label; sources of any other type return null. For a
		/// temporary override with no container in the tree, a new container that is never added to
		/// Nodes is created only to carry out the clone.
		/// </summary>
		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUITreeNode newParentNode = null;
			if (sourceNode	is CUIShortcutKeyNode)
			{
				newParentNode = MSTreeView.FindTreeNode(LocalResources.GetString("TV_ShortcutKeys"), Nodes) as CUITreeNode;
				if (newParentNode == null)
				{
					AcceleratorCollection accls = mCUIFile.MenuGroup.Accelerators;
				}
			}
			else if (sourceNode is CUITemporaryOverrideNode)
			{
				newParentNode = MSTreeView.FindTreeNode(LocalResources.GetString("TV_TemporaryOverrideKeys"), Nodes) as CUITreeNode;
				if (newParentNode == null)
				{
					TemporaryOverrideCollection overrides = mCUIFile.MenuGroup.TemporaryOverrides;
					newParentNode = new CUITemporaryOverridesNode(overrides, mCUIFile);
				}
				//bindings are done during node.OnCloneNode
			}

			if (newParentNode != null)
				return newParentNode.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
			return null;
		}
	}

	class CUIShortcutKeysNode : CUIKeyboardCommonNode
	{
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
													  {
														  new DropPlayloadType(typeof(CUIShortcutKeyNode),AllowedDropType.Child),
													  };

		public CUIShortcutKeysNode(AcceleratorCollection accls, CustomizationSection cuiFile)
			: base( cuiFile, accls, NodeTypes.ShortcutKeys,TreeNodeImageIndex.ShortcutKeys,"TV_ShortcutKeys",true)
		{
		}

		internal override void PopulateChildNodes()
		{
			// Tag is the accelerator collection given to the constructor. Any other or null tag
			// yields no children.
			AcceleratorCollection accls = Tag as AcceleratorCollection;
			if ( accls == null )
				return;
			foreach ( MenuAccelerator menuAccl in accls )
			{
				CUIShortcutKeyNode keyNode = new CUIShortcutKeyNode( menuAccl, mCUIFile );
				Nodes.Add( keyNode);
			}
		}

		/// <summary>
		/// Clones the source node's accelerator into this file's accelerator collection, placed
		/// relative to insPoint, which is null when insPoint is not an accelerator. Returns null
		/// when the source tag is not a MenuAccelerator. mAction and cAction are neither read nor
		/// set here.
		/// </summary>
		internal static Object cloneShortcutKey(CustomizationSection cui, CUITreeNode sourceNode, Object insPoint, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			MenuAccelerator menuKeyboard = sourceNode.Tag as MenuAccelerator;
			MenuAccelerator insertionPoint = insPoint as MenuAccelerator;
			CustomizationElement newElement = null;
			if (menuKeyboard != null)
			{
				newElement = cui.MenuGroup.Accelerators.Clone(menuKeyboard, insertionPoint);
			}

			return newElement;
		}

		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			// Only a key node supplies an insertion point: Top passes after=false and any other
			// mode passes after=true. Dropping on the container itself passes null.
			Object insertionNode = nodeOver is CUIShortcutKeyNode ? CUITreeNode.getInsertionNodeTag(nodeOver, noMode == MultiSelectTreeview.NodeOverMode.Top ? false : true) : null;
			return cloneShortcutKey(mCUIFile, sourceNode, insertionNode, ref mAction, ref cAction);
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			// The accelerator collection in Tag is the collection handed to the shared reordering
			// helper along with the tree nodes.
			AcceleratorCollection accls = Tag as AcceleratorCollection;
			return reOrderingNodes(accls, nodes, insertionNode, insertAfter);
		}

		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			// Control entries are refused, and nothing is inserted.
			if (cle.Source == CommandList.kControl)
				return null;
			
			// The new key gets its own cloned macro. If cloning yields null, no node is created.
			MenuMacro mMacro = cloneMenuMacro(mCUIFile, cle.MenuMacro);
			if (mMacro == null)
				return null;

			bool after = noMode == MultiSelectTreeview.NodeOverMode.Top ? false : true;
			// Over a key the key after it (or the key itself, on Top); over this node, the end.
			TreeNode node = insertionNode is CUIShortcutKeyNode ? CUITreeNode.getInsertionNode(insertionNode, after) : null;
			// The index in this node's children is also the accelerator's position.
			int index = CUITreeNode.getInsertionIndex(Nodes, node);
			TreeNode newNode = new CUIShortcutKeyNode(new MenuAccelerator(mMacro, mCUIFile.MenuGroup, index), mCUIFile);
			Nodes.Insert(index, newNode);
			return newNode;
		}
	}

	/// <summary>
	/// A leaf that reuses toolbar-item node behaviour but holds a MenuAccelerator as Tag. Its label
	/// and its rename both go through the macro that the accelerator names by MacroID.
	/// </summary>
	class CUIShortcutKeyNode : CUIToolbarItemNode
	{
		/// <summary>
		/// Allowed drag/drop types for this node
		/// </summary>
		new public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
													  {
														  new DropPlayloadType(typeof(CUIShortcutKeyNode),AllowedDropType.Sibling),
													  };


		public CUIShortcutKeyNode(MenuAccelerator menuAccl, CustomizationSection cuiFile) : 
			base(cuiFile, menuAccl, NodeTypes.ShortcutKey, TreeNodeImageIndex.ShortcutKey, null, false)
		{
			UpdateLabel();
		}
		#region CUITreeNode overrides
		/// <summary>
		/// Shows the macro name with newlines turned into spaces, or the localized None text when
		/// the macro id does not resolve to a named macro. If the tag is not an accelerator or has
		/// no macro id, the label is left as it was.
		/// </summary>
		internal override void UpdateLabel()
		{
			MenuAccelerator menuKeyboardElem = Tag as MenuAccelerator;
			if (menuKeyboardElem != null && menuKeyboardElem.MacroID != null)
			{
				MenuMacro menuMacro = mCUIFile.getMenuMacro(menuKeyboardElem.MacroID) ;
				if (menuMacro != null && menuMacro.macro != null)
					Text = Util.ReplaceNewLineWithSpace(menuMacro.macro.Name);
				else
					Text = LocalResources.GetString("TV_None");
			}
		}

		internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			// Inserts relative to this key: before it on Top, after it in any other mode.
			Object insertionNode = CUITreeNode.getInsertionNodeTag(nodeOver, noMode == MultiSelectTreeview.NodeOverMode.Top ? false : true);
			return CUIShortcutKeysNode.cloneShortcutKey(mCUIFile, sourceNode, insertionNode, ref mAction, ref cAction);
		}

		internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			return parentHandleCommandListDrop(cle, insertionNode, noMode, macroAction);
		}

		/// <summary>
		/// The shortcuts-group entry is removed before the collection check, so it is removed even
		/// when the accelerator is no longer in the parent's collection. Returns true only when the
		/// accelerator was actually removed from that collection.
		/// </summary>
		protected override bool OnDeleteElement()
		{	
			AcceleratorCollection accls = Parent.Tag as AcceleratorCollection;
			if (accls != null)
			{
				MenuAccelerator accl = Tag as MenuAccelerator;

				MainForm.mainTab.ShortcutsGroup.removeEntry( mCUIFile, accl.ElementID );
				if (accls.Contains(accl))
				{
					accls.Remove(accl);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Renaming a key renames the macro it points to, not the accelerator. Nothing changes when
		/// the macro id is null or does not resolve.
		/// </summary>
		protected override void setNewName(string name)
		{
			MenuAccelerator menuAccl = Tag as MenuAccelerator;
			if (menuAccl.MacroID != null)
			{
				MenuMacro menuMacro = mCUIFile.getMenuMacro(menuAccl.MacroID) ;
				if (menuMacro != null && menuMacro.macro != null)
				{
					menuMacro.macro.Name = name;
				}
			}
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), true);
			addContextMenuDuplicateCopyPaste(cm);
		}
		
		internal override void cm_Paste_Click(object sender, EventArgs e)
		{
			DoPaste(sender, e, true);
		}

		#endregion
	}
}
