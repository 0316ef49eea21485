/*
 * Tree nodes for a customization file's image tile menus: a root node over an ImageMenuCollection,
 * one node per ImageMenu and one leaf per ImageMenuItem. Each node keeps its model object in Tag,
 * builds its children from that model, and routes reorder, clone and delete through the model
 * collections so tree and data stay aligned. Leaf nodes hand reordering, cloning and command-list
 * drops up to their menu node through the parentHandle helpers. A command dropped squarely on a
 * leaf reassigns that leaf's macro; any other command drop inserts a new leaf.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Customization
{
	//Image Menus
	internal class CUIImageMenusNode:CUIContainerTreeNode
	{
        public CUIImageMenusNode(ImageMenuCollection imgRoot, CustomizationSection cuiFile)
            : base(cuiFile, imgRoot, NodeTypes.ImageMenus, TreeNodeImageIndex.ImageMenus, "TV_ImageTileMenus", true)
		{
		}
        private void newImageMenu_Click(System.Object s, System.EventArgs e)
		{
            // The new menu is built on the file's MenuGroup, and label editing starts right away
            // so the user can name it.
            TreeNode node = new CUIImageMenuNode(new ImageMenu(mCUIFile.MenuGroup), mCUIFile);
			Nodes.Add(node);
			// Expanding first lets EnsureVisible scroll to the new child.
			Expand();
			node.EnsureVisible();
			startLabelEdit(node);
		}
        protected override void addContextMenuItems(ContextMenuStrip cm)
		{
            addEditMenuItem(cm, "CM_NewImageTileMenu", new EventHandler(newImageMenu_Click));
            addContextMenuDuplicateCopyPaste(cm);
		}
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
            ImageMenuCollection imgRoot = Tag as ImageMenuCollection;
            // Reorders the menus in the model collection and returns the resulting node
            // collection.
            return reOrderingNodes(imgRoot, nodes, insertionNode, insertAfter);
		}

        internal override void PopulateChildNodes()
		{
            // Tag must hold an ImageMenuCollection; a null Tag makes the loop throw.
            ImageMenuCollection imgMenus = Tag as ImageMenuCollection;
            foreach (ImageMenu imgMenu in imgMenus)
			{
                CUIImageMenuNode node = new CUIImageMenuNode(imgMenu, mCUIFile);
				Nodes.Add(node);
				node.PopulateChildNodes();
			}
		}
        internal override object OnCloneNode(
            CUITreeNode sourceNode,
            CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
		{
			// A menu dropped here is cloned into the file's image menus. When it was dropped on
			// another menu node, that menu is the anchor: the clone goes before it for MiddleTop
			// and after it otherwise. With no anchor, the target is null.
			if (sourceNode is CUIImageMenuNode)
			{
				ImageMenu srcImgMenu = sourceNode.Tag as ImageMenu;
				ImageMenu nodeOverImgMenu = null;
				if (nodeOver is CUIImageMenuNode)
				{
					nodeOverImgMenu = getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop)) as ImageMenu;
				}
				return (mCUIFile.MenuGroup.ImageMenus.Clone(
					   srcImgMenu, 
					   nodeOverImgMenu,
					   ref cAction));
			}
			else if ((sourceNode is CUIImageSlideNode) && (nodeOver is CUIImageMenuNode))
			{
				// A leaf dropped on a menu node is handled by that menu node, which owns the item
				// collection.
				return nodeOver.OnCloneNode (sourceNode, nodeOver, noMode, ref mAction, ref cAction);
			}
			else
			{
				return null;
			}
		}
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
                new DropPlayloadType(typeof(CUIImageMenuNode), AllowedDropType.Child)};
	}
	
	//Image Menu 
	internal class CUIImageMenuNode:CUIContainerTreeNode
	{
        /// <summary>
        /// The label is set from the dialog title at construction, so the node never shows empty
        /// text.
        /// </summary>
        public CUIImageMenuNode(ImageMenu imgMenu, CustomizationSection cuiFile)
            : base(cuiFile, imgMenu, NodeTypes.ImageMenu, TreeNodeImageIndex.ImageMenus, null, false)
		{
			UpdateLabel ();
		}
        public ImageMenu ImageMenu { get { return Tag as ImageMenu; } }
        internal override void UpdateLabel()
		{
            // Line breaks in the title become spaces so the label stays on one tree row.
            Text =Util.ReplaceNewLineWithSpace(ImageMenu.DialogTitle);
		}
        protected override void addContextMenuItems(ContextMenuStrip cm)
		{
            addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), new EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
		}
        internal override void cm_Paste_Click(object sender, System.EventArgs e)
		{
            DoPaste(sender, e, true);
		}
        protected override void setNewName(string name)
		{
            ImageMenu imgMenu= Tag as ImageMenu;
            if (imgMenu != null)
                imgMenu.DialogTitle = name;
		}
        protected override bool OnDeleteElement()
		{
			if (this.ImageMenu != null)
			{
				// Three Parent steps reach the owning MenuGroup; returns true once the menu is
				// removed from it, and false when there is no menu or group.
				MenuGroup menuGrp = ImageMenu.Parent.Parent.Parent;
				if (menuGrp != null)
				{
					menuGrp.ImageMenus.Remove(this.ImageMenu);
					return true;
				}
			}
			return false;
		}

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
            // When the drop target is another menu node, the menus are reordered at the parent
            // level; otherwise this menu's items are reordered.
            if (insertionNode.GetType() == GetType())
				return parentHandleReordering (nodes, insertionNode, insertAfter);
            ImageMenu imgMenu = Tag as ImageMenu;
            return reOrderingNodes(imgMenu.ImageMenuItems, nodes, insertionNode, insertAfter);
		}

        internal override void PopulateChildNodes()
		{
            ImageMenu imgMenu= Tag as ImageMenu;
			// One leaf per item, in the order of the model collection.
			foreach (ImageMenuItem imgMenuItem in imgMenu.ImageMenuItems)
			{
                CUIImageSlideNode imgSlide = new CUIImageSlideNode(imgMenuItem, mCUIFile);
				Nodes.Add (imgSlide);	
			}
		}
        internal override TreeNode OnCommandListDrop(
            CommandListEntry cle,
            TreeNode insertionNode,
            MultiSelectTreeview.NodeOverMode noMode,
            MacroCloneAction macroAction)
		{
            // Control entries from the command list are rejected; only entries with a macro can be
            // placed.
            if (cle.Source == CommandList.kControl)
                return null;
            // The macro is cloned into this file; if that fails, nothing is dropped.
            MenuMacro menuMac = cloneMenuMacro(mCUIFile, cle.MenuMacro);
            if (menuMac == null)
                return null;
			//Handle ImageMenuItemNode differently since we dont want to insert
			//a new one since they are predefined number of lines
            if (noMode == MultiSelectTreeview.NodeOverMode.Middle && insertionNode != null && insertionNode is CUIImageSlideNode)
			{
                // A Middle drop onto a leaf overwrites its macro id and name and clears its slide
                // library and slide name, then refreshes the label; no new item is created.
                ImageMenuItem imgMenuItem = insertionNode.Tag as ImageMenuItem;
				if (imgMenuItem != null)
				{
					imgMenuItem.MacroID = menuMac.ElementID;
					imgMenuItem.Name = menuMac.macro.Name;
					imgMenuItem.SlideLibrary = null; 
					imgMenuItem.SlideName = null; 
					(insertionNode as CUITreeNode).UpdateLabel();
					return insertionNode;
				}
			}
			else
			{
				// MiddleTop inserts before the target node; every other mode inserts after it.
				bool insertAfter= (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop);
				// Stays -1 when there is no target node.
				int insertionIndex = -1;

				if (insertionNode != null)
				{
					TreeNode actualInsertionNode = getInsertionNode (insertionNode, insertAfter);
					// The position is taken among this menu's child nodes, and the same index is
					// given to the new ImageMenuItem and to Nodes.Insert.
					insertionIndex = getInsertionIndex (Nodes, actualInsertionNode);
				}
                TreeNode retNode= new CUIImageSlideNode(new ImageMenuItem (ImageMenu,menuMac,insertionIndex), mCUIFile);
				Nodes.Insert (insertionIndex, retNode);
				return retNode;
			}
			// Reached only by a Middle drop on a leaf whose Tag is not an ImageMenuItem.
			return null;
		}

        internal override object OnCloneNode(
            CUITreeNode sourceNode, 
            CUITreeNode nodeOver, 
            MultiSelectTreeview.NodeOverMode noMode, 
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
		{
            // A menu source is cloned into the file's image menu collection as a sibling; a leaf
            // source is cloned into this menu's items, anchored on the item under the drop. Any
            // other source returns null.
            CUIImageMenuNode imgMenuSibling = sourceNode as CUIImageMenuNode;
            CUIImageSlideNode imgItemSibliing = sourceNode as CUIImageSlideNode;
            CustomizationSection originatingFile = sourceNode.CUIFile;
            CustomizationElement newMenu = null;
			if (imgMenuSibling != null)
			{
                ImageMenu nodeOverImageMenu = getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop)) as ImageMenu;
                ImageMenu srcImageMenu = imgMenuSibling.Tag as ImageMenu;
                newMenu = mCUIFile.MenuGroup.ImageMenus.Clone(
                    srcImageMenu,
                    nodeOverImageMenu,
                    ref cAction);
			}
			else if (imgItemSibliing != null)
			{
                ImageMenuItem nodeOverItm = getInsertionNodeTag(nodeOver, (noMode != MultiSelectTreeview.NodeOverMode.MiddleTop)) as ImageMenuItem;
                ImageMenuItem itm = imgItemSibliing.Tag as ImageMenuItem;
                newMenu = (Tag as ImageMenu).ImageMenuItems.Clone(
                    itm,
                    nodeOverItm);
			}
			return newMenu;
		}
        /// <summary>
        /// Leaves may be dropped as children, and other menus as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
                new DropPlayloadType(typeof(CUIImageSlideNode), AllowedDropType.Child),
                new DropPlayloadType(typeof(CUIImageMenuNode), AllowedDropType.Sibling)};
	}
	
	//Image Slide
	internal class CUIImageSlideNode:CUIItemTreeNode
	{
        public CUIImageSlideNode(ImageMenuItem imgMenuItem, CustomizationSection cuiFile)
            : base(cuiFile, imgMenuItem, NodeTypes.ImageSlide, TreeNodeImageIndex.Command, null, false)
		{
			UpdateLabel ();
		}
        public ImageMenuItem ImageMenuItem { get { return Tag as ImageMenuItem; } }
        internal override void UpdateLabel()
		{
			// A leaf with no name is labelled with the localized none text.
			if (this.ImageMenuItem.Name != null)
                Text = Util.ReplaceNewLineWithSpace(this.ImageMenuItem.Name);
            else
                Text = LocalResources.GetString("TV_None");
		}

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			// Reordering is done by the parent menu node, which owns the item collection.
			return parentHandleReordering (nodes, insertionNode, insertAfter);
		}

        internal override object OnCloneNode(
            CUITreeNode sourceNode,
            CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction,
            ref ContainerCloneAction cAction)
		{
			return parentHandleCloning (sourceNode, nodeOver, noMode, ref mAction, ref cAction);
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
			// No rename handler is passed, only removal.
			addContextMenuRenameDelete (cm, null, new EventHandler (cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
		}
        internal override void cm_Paste_Click(object sender, System.EventArgs e)
		{
            DoPaste(sender, e, true);
		}
        protected override bool OnDeleteElement()
		{
            // Removes the item from the parent menu only if that menu still holds it; otherwise
            // returns false and nothing changes.
            ImageMenu parentImgMenu = Parent.Tag as ImageMenu;
            if (parentImgMenu != null)
			{
				ImageMenuItem item = (this.Tag as ImageMenuItem);
				if (item != null && parentImgMenu.ImageMenuItems.Contains (item))
				{
					parentImgMenu.ImageMenuItems.Remove (item);
					return true;
				}
			}
			return false;
		}
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
                new DropPlayloadType(typeof(CUIImageSlideNode), AllowedDropType.Sibling)
        };
	}
}
