/*
 * Tree nodes for screen menus: a root node over a ScreenMenuCollection, one node per ScreenMenu,
 * and one leaf per ScreenMenuItem, numbered from 1 in model order. Each node keeps its model
 * object in Tag, and edits pass through the model collections. Lines are treated as fixed slots. A
 * command dropped squarely on a line reassigns it, other command drops fill the first blank line,
 * and an alert is shown when none is blank. A menu node rebuilds its line nodes whenever its label
 * is updated, so line numbers always follow the model order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	//Screen Menus
	internal class CUIScreenMenusNode:CUIContainerTreeNode
	{
        public CUIScreenMenusNode(ScreenMenuCollection screenRoot, CustomizationSection cuiFile)
            : base(cuiFile, screenRoot, NodeTypes.ScreenMenus, TreeNodeImageIndex.ScreenMenus, "TV_ScreenMenus", true)
		{
        }
        internal override void PopulateChildNodes()
		{

            // A null or mismatched Tag leaves the root empty.
            ScreenMenuCollection screenMenus = Tag as ScreenMenuCollection;
            if (screenMenus == null)
                return;
            foreach (ScreenMenu scrnMenu in screenMenus)
			{
                // Line nodes are not added here; the menu node's constructor calls UpdateLabel,
                // which rebuilds them.
                CUIScreenMenuNode scrnMenuNode = new CUIScreenMenuNode(scrnMenu, mCUIFile);
				Nodes.Add(scrnMenuNode);
			}
		}
        internal override object OnCloneNode(
            CUITreeNode sourceNode,
            CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
		{
            // A menu dropped here is cloned into this collection, before the menu it was dropped
            // on for MiddleTop and after it otherwise; the anchor is null when it was not dropped
            // on a menu node.
            if (sourceNode is CUIScreenMenuNode)
            {
                ScreenMenuCollection coll = Tag as ScreenMenuCollection;
                ScreenMenu srcScrnMenu = sourceNode.Tag as ScreenMenu;
                ScreenMenu nodeOverScrnMenu = null;
                if (nodeOver is CUIScreenMenuNode)
                {
                    nodeOverScrnMenu = getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop)) as ScreenMenu;
                }
                return coll.Clone(
                    srcScrnMenu,
                    nodeOverScrnMenu,
                    ref cAction);
            }
            else if ((sourceNode is CUIScreenMenuLineNode) && (nodeOver is CUIScreenMenuNode))
			{
				// A line dropped on a menu node is handled by that menu node, which owns the line
				// collection.
				return nodeOver.OnCloneNode (sourceNode, nodeOver, noMode, ref mAction, ref cAction);
			}
			else
			{
				return null;
			}
		}
        protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem (cm, "CM_NewScreenMenu", new System.EventHandler (newScreenMenu_Click));
            addContextMenuDuplicateCopyPaste(cm);
		}
        private void newScreenMenu_Click(System.Object sender, System.EventArgs e)
		{
            // The new menu is built on the file's MenuGroup, added as a child of the root, and put
            // into label editing so the user names it at once.
            CUIScreenMenuNode node = new CUIScreenMenuNode(new ScreenMenu(mCUIFile.MenuGroup), mCUIFile);
			node.PopulateChildNodes();
			Expand();
			Nodes.Add(node);
			node.EnsureVisible();
			startLabelEdit(node);
		}
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
                new DropPlayloadType(typeof(CUIScreenMenuNode), AllowedDropType.Child) };
	}

	//Screen Menu
	internal class CUIScreenMenuNode:CUIContainerTreeNode
	{
		public CUIScreenMenuNode (ScreenMenu screenMenu, CustomizationSection cuiFile):
		base (cuiFile, 
            screenMenu, 
            NodeTypes.ScreenMenu, 
            TreeNodeImageIndex.ScreenMenus, 
            null,
			false)
		{
			// UpdateLabel also rebuilds the line nodes, and Collapse then folds them away.
			UpdateLabel ();
			Collapse ();
		}
        public ScreenMenu ScreenMenu { get { return Tag as ScreenMenu; } }
        internal override void UpdateLabel()
		{
            Text = Util.ReplaceNewLineWithSpace(ScreenMenu.Name);
            // Every label refresh, including one after a rename, rebuilds the line nodes from the
            // model.
            rePopulateChildNodes();
		}
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
            // A drop on another menu node reorders menus at the parent level instead of lines.
            if (insertionNode.GetType() == GetType())
				return parentHandleReordering (nodes, insertionNode, insertAfter);

            ScreenMenu scrnMenu = Tag as ScreenMenu;
            reOrderingNodes(scrnMenu.ScreenMenuItems, nodes, insertionNode, insertAfter);
            rePopulateChildNodes();
            return Nodes;
		}

        internal override void PopulateChildNodes()
		{
            // Line numbers start at 1 and follow the model order.
            int lineIndex = 1;
            foreach (ScreenMenuItem item in ScreenMenu.ScreenMenuItems)
			{
                CUIScreenMenuLineNode screenMenuLineNode = new CUIScreenMenuLineNode(lineIndex++, item, mCUIFile);
				Nodes.Add (screenMenuLineNode);
			}
		}
        protected override void setNewName(System.String name)
		{
			ScreenMenu.Name = name;
		}
        protected override bool OnDeleteElement()
		{
			// Three Parent steps reach the owning MenuGroup; returns false when there is none.
			MenuGroup menuGrp = ScreenMenu.Parent.Parent.Parent;
			if (menuGrp != null)
			{
				menuGrp.ScreenMenus.Remove (this.ScreenMenu);
				return true;
			}
			else 
				return false;
		}
        internal override TreeNode OnCommandListDrop(
            CommandListEntry cle,
            TreeNode insertionNode,
            MultiSelectTreeview.NodeOverMode noMode,
            MacroCloneAction macroAction)
		{
            // Control entries are rejected, and a failed macro clone drops nothing.
            if (cle.Source == CommandList.kControl)
                return null;
            MenuMacro mMacro = cloneMenuMacro(mCUIFile, cle.MenuMacro);
            if (mMacro == null)
                return null;
            return updateOrAssignMacro(mMacro, insertionNode, noMode);
		}

        /// <summary>
        /// Writes a cloned macro into an existing line and never adds one. Returns the updated line
        /// node, or null when nothing was assigned.
        /// </summary>
        private TreeNode updateOrAssignMacro(
            MenuMacro menuMac, 
            TreeNode insertionNode, 
            MultiSelectTreeview.NodeOverMode noMode)
		{
            // Handle ScreenMenuLineNode differently since we don't want to insert
            // a new one since they are predefined number of lines
            if (noMode == MultiSelectTreeview.NodeOverMode.Middle && insertionNode != null && insertionNode is CUIScreenMenuLineNode)
            {
                // A Middle drop on a line sets both its macro id and its name, then refreshes its
                // label.
                ScreenMenuItem menuItem = insertionNode.Tag as ScreenMenuItem;
                if (menuItem != null)
                {
                    menuItem.MacroID = menuMac.ElementID;
                    menuItem.Name = menuMac.macro.Name;
                    (insertionNode as CUITreeNode).UpdateLabel();
                    return insertionNode;
                }
            }
            else
            {
                // Find an empty spot to insert 
                ScreenMenuItem firstBlankMenuItem = null;
                Expand();
                // Scans the line nodes in display order and stops at the first item marked as a
                // blank line.
                foreach (TreeNode node in Nodes)
                {
                    ScreenMenuItem scrnMenuItem = node.Tag as ScreenMenuItem;
                    if (scrnMenuItem != null && scrnMenuItem.BlankLine)
                    {
                        firstBlankMenuItem = scrnMenuItem;
                        break;
                    }
                }
                if (firstBlankMenuItem != null)
                {
                    // Only the macro id is set here, not the name, and the blank line's node is
                    // found by its Tag so its label can be refreshed.
                    firstBlankMenuItem.MacroID = menuMac.ElementID;
                    CUITreeNode foundNode = MSTreeView.FindTreeNodeTag(firstBlankMenuItem, Nodes) as CUITreeNode;
                    foundNode.UpdateLabel();
                    return foundNode;
                }
                else
                {
                    // Every line already holds a macro, so the user is told and null is returned.
                    MainForm.ShowAlert(LocalResources.GetString("MSG_AllNodeAssigned"));
                }
            }
			return null;
		}

        /// <summary>
        /// A menu source is cloned into the file's screen menus as a sibling, anchored before or
        /// after the drop target by the same MiddleTop rule; a line source is cloned into this
        /// menu's items. Any other source returns null.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
            CUIScreenMenuNode scrnMenuSibliing = sourceNode as CUIScreenMenuNode;
            CUIScreenMenuLineNode scrnMenuItemSibliing = sourceNode as CUIScreenMenuLineNode;
            CustomizationSection originatingFile = sourceNode.CUIFile;
            CustomizationElement newMenu = null;
            // If it is a menu sibling, clone the menu  first
            if (scrnMenuSibliing != null)
            {
                ScreenMenu nodeOverScrnMenu = getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop)) as ScreenMenu;
                ScreenMenu srcScrnMenu = scrnMenuSibliing.Tag as ScreenMenu;
                newMenu = mCUIFile.MenuGroup.ScreenMenus.Clone(
                    srcScrnMenu,
                    nodeOverScrnMenu,
                    ref cAction);
            }
            else if (scrnMenuItemSibliing != null)
            {
                ScreenMenuItem nodeOverScrnMenuItem = getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop)) as ScreenMenuItem;
                ScreenMenuItem srcScrnMenuItem = scrnMenuItemSibliing.Tag as ScreenMenuItem;
                newMenu = (Tag as ScreenMenu).ScreenMenuItems.Clone(
                    srcScrnMenuItem,
                    nodeOverScrnMenuItem);
            }
             
            return newMenu;
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem (cm, "CM_NewScreenMenu", new System.EventHandler (newScreenMenu_Click));
			addContextMenuRenameDelete (cm, new System.EventHandler (cm_Rename_Click), 
				new System.EventHandler (cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
		}
        internal override void cm_Paste_Click(object sender, System.EventArgs e)
		{
            DoPaste(sender, e, true);
		}
        private void newScreenMenu_Click(System.Object sender, System.EventArgs e)
		{
            CUIScreenMenuNode node = new CUIScreenMenuNode(new ScreenMenu(mCUIFile.MenuGroup), mCUIFile);
			node.PopulateChildNodes();
			// The new menu goes into the parent's nodes, so it becomes a sibling of this menu.
			Parent.Nodes.Add(node);
			Expand();
			node.EnsureVisible();
			startLabelEdit(node);
		}
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
                new DropPlayloadType(typeof(CUIScreenMenuNode), AllowedDropType.Sibling),
                new DropPlayloadType(typeof(CUIScreenMenuLineNode), AllowedDropType.Child) };
	}
	
	//Menu Screen Line
	internal class CUIScreenMenuLineNode:CUIItemTreeNode
	{
		/// <summary>
		/// The 1-based line number given by the parent menu; it shows in the label and changes only
		/// when the parent rebuilds its lines.
		/// </summary>
		int mRowId;
        public CUIScreenMenuLineNode(
            int idx, 
            ScreenMenuItem scrnItem,
            CustomizationSection cuiFile)
            : base(
                cuiFile,
                scrnItem,
                NodeTypes.ScreenMenuLine, 
                TreeNodeImageIndex.Command, 
                null,
                false)
		{
			mRowId = idx;
            UpdateLabel();
		}
        internal override void UpdateLabel()
		{
            ScreenMenuItem scrnMenuItem = Tag as ScreenMenuItem;
			string sformat = LocalResources.GetString("TV_ScreenMenuLine");
			CustomizationSection cuiFile = mCUIFile;
            MenuMacro menuMacro = scrnMenuItem.BlankLine ? null: cuiFile.getMenuMacro(scrnMenuItem.MacroID);
            if (scrnMenuItem.Name != null)
                Text = string.Format(sformat, mRowId, scrnMenuItem.Name);
            else
                Text = string.Format(sformat, mRowId, "");
            
		}
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
            return parentHandleReordering(nodes, insertionNode, insertAfter);
		}
        protected override bool OnDeleteElement()
        {
            ScreenMenu parentScrnMenu = Parent.Tag as ScreenMenu;
            if (parentScrnMenu != null)
            {
                ScreenMenuItem item = (this.Tag as ScreenMenuItem);
                if (item != null && parentScrnMenu.ScreenMenuItems.Contains(item))
                {
                    parentScrnMenu.ScreenMenuItems.Remove(item);
                    return true;
                }
            }
            return false;
        }

        internal override object OnCloneNode(
            CUITreeNode sourceNode,
            CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
		{
            return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}
        internal override TreeNode OnCommandListDrop(
            CommandListEntry cle,
            TreeNode insertionNode,
            MultiSelectTreeview.NodeOverMode noMode,
            MacroCloneAction macroAction)
		{
			return parentHandleCommandListDrop (cle, insertionNode, noMode, macroAction);
		}
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_ClearAssignment", new System.EventHandler(clearAssignment_Click));
            addEditMenuItem(cm, "CM_NewScreenMenu", new System.EventHandler(newScreenMenu_Click));
            addContextMenuRenameDelete(cm, null, new EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
        }
        internal override void cm_Paste_Click(object sender, System.EventArgs e)
        {
            DoPaste(sender, e, true);
        }
         private void clearAssignment_Click(System.Object sender, System.EventArgs e)
         {
            // Clears every selected node whose Tag is a screen menu item, not just this one, and
            // refreshes each label.
            foreach (CUITreeNode node in MSTreeView.SelectedNodes)
             {
                 ScreenMenuItem scrnItem = node.Tag as ScreenMenuItem;
                 if (scrnItem != null)
                 {
                    mCUIFile.BlankScreenMenuItem(scrnItem);
                     (node as CUITreeNode).UpdateLabel();
                 }
             }
         }
        private void newScreenMenu_Click(System.Object sender, System.EventArgs e)
		{
            CUIScreenMenuNode node = new CUIScreenMenuNode(new ScreenMenu(mCUIFile.MenuGroup), mCUIFile);
			node.PopulateChildNodes();
			// Two Parent steps reach the root, so the new menu becomes a sibling of this line's
			// menu.
			Parent.Parent.Nodes.Add(node);
			Expand();
			node.EnsureVisible();
			startLabelEdit(node);
		}

        /// <summary>
        /// Only other lines may be dropped here, as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
                new DropPlayloadType(typeof(CUIScreenMenuLineNode), AllowedDropType.Sibling)
        };
	}
}
