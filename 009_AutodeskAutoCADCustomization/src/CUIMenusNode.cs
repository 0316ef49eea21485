/*
 * Builds the tree nodes for pull-down menus in two views: the file's own menu collection, and a
 * workspace's list of menu references. The file-level node can defer building its children until
 * it is expanded or until workspace populating begins, then passes that mode on to each menu
 * child. Both nodes handle drag-and-drop by cloning the dropped node into their own data model and
 * reordering through the shared base helper. The workspace node resolves each reference to a real
 * menu in whichever CUI file owns its menu group, and shows a numbered placeholder for any
 * reference that cannot be resolved.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;

using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Summary description for CUIMenusNode.
    /// </summary>
    public class CUIMenusNode : CUIContainerTreeNode
    {
        /// <summary>
        /// Starts in lazy-load mode; PopulateChildNodes checks mLazyLoad to decide whether to build
        /// real menu nodes.
        /// </summary>
        public CUIMenusNode(PopMenuCollection popMenus, CustomizationSection cuiFile)
            : base(cuiFile, popMenus, NodeTypes.Menus, TreeNodeImageIndex.Menus,
            "TV_Menus", true)
        {
            mLazyLoad = true;
        }
		/// <summary>
		/// Leaves lazy mode first so that real menu nodes exist before the loop runs. The foreach
		/// casts every child to CUIMenuNode.
		/// </summary>
		public void EnterPopulateWorkspaceMode(Workspace ws)
		{
			if (mLazyLoad)
				exitLazyLoadMode();
			foreach(CUIMenuNode cmn in Nodes)
			{
				cmn.EnterPopulateWorkspaceMode(ws);
			}
		}
		/// <summary>
		/// Unlike the enter call, this does not check lazy mode; it only walks whatever children
		/// are already present.
		/// </summary>
		public void ExitPopulateWorkspaceMode()
		{
			foreach (CUIMenuNode cmn in Nodes)
			{
				cmn.ExitPopulateWorkspaceMode();
			}
		}

        #region Scripting methods and fields
        /// <summary>
        /// Dispatches on the dragged node's type: submenus, single items or separators, and whole
        /// menus. Any other source type returns null.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            CUISubMenuNode cmn_src = sourceNode as CUISubMenuNode;
            CUIMenuItemNode cmi_src = sourceNode as CUIMenuItemNode;
            CUIMenuItemSeparatorNode cmisn_src = sourceNode as CUIMenuItemSeparatorNode;
            CUIMenuNode cmn_src_menu = sourceNode as CUIMenuNode;

			CustomizationSection src_cuifile = sourceNode.CUIFile;
			CustomizationElement cm=null;

            // we trying to clone to the same position
            object targetContainer = nodeOver != this ? CUITreeNode.getInsertionNodeTag(nodeOver, noMode == MultiSelectTreeview.NodeOverMode.No_Mode) : null;
			if (cmn_src != null)
            {
                // create clone with triggers
                PopMenu sourcePopMenu = cmn_src.PopMenu;
				PopMenu clone = mCUIFile.MenuGroup.PopMenus.Clone(sourcePopMenu, targetContainer as PopMenu, ref cAction);
				// an hack around, we want to create a temporary name for this menu since we will call rename on 
				// this for sanity check in enduser mode
				if (clone != null)
				{
					// Clearing the aliases and then setting one alias from NextAlias leaves the
					// clone with exactly one generated alias, not the source's aliases.
					clone.Aliases = new string[0];
					clone.Aliases = new[] { mCUIFile.MenuGroup.PopMenus.NextAlias(false) };
				}
				addToWorkspaces(cm);
            }
            else if (cmi_src != null || cmisn_src != null)
            {
                // clone only the leaf
                PopMenuItem sourceMenuItem = (cmi_src != null ? (cmi_src.Tag as PopMenuItem) : 
                    (cmisn_src != null ? (cmisn_src.Tag as PopMenuItem) : null ));

                // create clone without triggers via a temp menu
                PopMenu cPopMenu = mCUIFile.CreatePopMenu(true);
                // A fresh menu is created and registered with the workspaces first, because an
                // item cannot be cloned without a parent menu to receive it.
                addToWorkspaces(cPopMenu);

                // now clone the respective item
                cm = cPopMenu.PopMenuItems.Clone(sourceMenuItem, targetContainer as PopMenuItemBase);
            }
            else if (cmn_src_menu != null)
            {
                // Whole menus are cloned into the file's menu group; cAction is passed by
                // reference so the clone routine can read and update the container clone choice.
                cm = mCUIFile.MenuGroup.PopMenus.Clone(cmn_src_menu.Tag as PopMenu, targetContainer as PopMenu, ref cAction);
                // create clone with triggers and add this menu to the workspace
                addToWorkspaces(cm);
            }
            return cm;
        }

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            PopMenuCollection parentContainer = Tag as PopMenuCollection;
            // Reordering works on the PopMenuCollection held in this node's Tag.
            return reOrderingNodes(parentContainer, nodes, insertionNode, insertAfter);
        }
        #endregion

        /// <summary>
        /// Item and separator nodes are listed with Stop; menu and submenu nodes are listed with
        /// Child.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIMenuItemNode), AllowedDropType.Stop),
			new DropPlayloadType(typeof(CUIMenuItemSeparatorNode), AllowedDropType.Stop),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUISubMenuNode), AllowedDropType.Child),
		};

        /// <summary>
        /// In lazy mode only the lazy node is created. Otherwise each menu becomes a child node
        /// that is fully populated before it is added.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            if (mLazyLoad)
            {
                createLazyNode();
            }
            else
		    {
                PopMenuCollection wp_col = Tag as PopMenuCollection;
                foreach (PopMenu popMenu in wp_col)
			    {
				    // Menus with no PopAlias are skipped and get no node.
				    if (popMenu.PopAlias != null)
				    {
					    CUIMenuNode cmn = new CUIMenuNode(popMenu, mCUIFile, null);
					    cmn.PopulateChildNodes();
					    Nodes.Add(cmn);
				    }
				} 
            }
        }

		/// <summary>
		/// Adds, in order: a separator, New Menu, Rename/Delete with no custom handlers, then
		/// Duplicate/Copy/Paste.
		/// </summary>
		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_NewMenu", cm_NewMenu_Click);
			addContextMenuRenameDelete(cm, null , null, false);
			addContextMenuDuplicateCopyPaste(cm);
		}
    }

    /// <summary>
    /// CUIWSMenusNode.
    /// </summary>
    internal class CUIWSMenusNode : CUIContainerTreeNode
    {
        /// <summary>
        /// Tag holds the workspace's WorkspacePopMenuCollection, which the WorkspacePopMenus
        /// property returns.
        /// </summary>
        public CUIWSMenusNode(WorkspacePopMenuCollection wsPopMenus, CustomizationSection cuiFile) : 
		base(cuiFile, wsPopMenus, NodeTypes.Menus, TreeNodeImageIndex.Menus, "TV_Menus", true)
        {
        }

        internal WorkspacePopMenuCollection WorkspacePopMenus
        {
            get { return Tag as WorkspacePopMenuCollection; }
        }

        /// <summary>
        /// Fires the owning workspace's Modified event before reordering, so the workspace node's
        /// label refresh is triggered.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            Workspace w = WorkspacePopMenus.Owner;
            if (w != null)
                w.FireModifiedEvent();
            return reOrderingNodes(WorkspacePopMenus, nodes, insertionNode, insertAfter);
        }

        /// <summary>
        /// Turns a dropped menu into a reference inside the workspace held in the parent node's
        /// Tag. The real menu data stays in its own CUI file.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            CUIMenuNode cmdn_src = sourceNode as CUIMenuNode;
            CUIWSMenuNode cwsmdn_src = sourceNode as CUIWSMenuNode;
            Workspace ws = Parent.Tag as Workspace;

            if (cwsmdn_src != null)
            {
                // create clone with triggers
                WorkspacePopMenu sourceWSPop = cwsmdn_src.Tag as WorkspacePopMenu;
                // A workspace menu node carries only an ID, so the real menu is looked up in the
                // source node's CUI file before the reference is created.
                PopMenu sourcePopMenu = sourceNode.CUIFile.getPopMenu(sourceWSPop.PopMenuID);
                if (sourcePopMenu != null)
                    return mCUIFile.CreateWSPop(ws, sourcePopMenu, sourceNode.CUIFile.MenuGroupName);
            }
            if (cmdn_src != null)
            {
                PopMenu sourcePopMenu = sourceNode.Tag as PopMenu;
                if (sourcePopMenu != null)
                {
                    WorkspacePopMenu wsPop = mCUIFile.CreateWSPop(ws, sourcePopMenu, sourceNode.CUIFile.MenuGroupName);
                    // When CreateWSPop returns null, an existing reference is searched for by the
                    // menu's parent name and switched on. Display 1 passes the Display != 0 filter
                    // in PopulateChildNodes.
                    if (wsPop == null)
                        wsPop = mCUIFile.FindWSPop(ws, sourcePopMenu, sourcePopMenu.Parent.Name);
                    if (wsPop != null)
                        wsPop.Display = 1;
                }
            }
            return null;
        }

        protected override bool EnableContextMenu
        {
            get
            {
                // The grandparent control of the tree view decides the rule. Inside a
                // WorkspaceTreeView the menu is enabled only in populate-workspace mode; in any
                // other host it is always enabled.
                WorkspaceTreeView cTv = (this.TreeView.Parent.Parent as WorkspaceTreeView);
                if (cTv != null && !cTv.InPopulateWorkspaceMode)
                {
                    return false;
                }
                return true;
            }
        }
        internal override void PopulateChildNodes()
        {
            if (WorkspacePopMenus != null && WorkspacePopMenus != null)
            {
                // Running count of unresolved references. It numbers placeholder labels in order,
                // for example 1 and then 2 for two missing menus.
                int cJunk = 0;
                foreach (WorkspacePopMenu popMenu in WorkspacePopMenus)
                {
                    // References with Display 0 are hidden and get no node.
                    if (popMenu.Display != 0)
                    {
                        PopMenu realPopMenu = null;
                        // The reference names a menu group. The CUI file that owns that group is
                        // found first, because the menu may live in a different file.
                        CustomizationSection cmFile = cuiFileFromGroup(popMenu.MenuGroup);
                        if (cmFile != null)
                            realPopMenu = cmFile.getPopMenu(popMenu.PopMenuID);

                        if (realPopMenu == null)
                        {
                            CUIWSMenuNode cmn = new CUIWSMenuNode(popMenu, mCUIFile);
                            Nodes.Add(cmn);
                            // The placeholder text is the first localized string, the counter,
                            // then the second localized string and the menu group in parentheses.
                            cmn.Text = LocalResources.GetString("WS_TREE_Unresolved_Node_1") + " " + (++cJunk) + " (" +
                                LocalResources.GetString("WS_TREE_Unresolved_Node_2") + ": " + popMenu.MenuGroup + ")";
                        }
                        else
                        {
                            if (realPopMenu.PopAlias != null)
                            {
                                CUIWSMenuNode cmn = new CUIWSMenuNode(popMenu, mCUIFile);
                                Nodes.Add(cmn);
                                // Ampersands are removed from the label, so a menu named "&File"
                                // is shown as "File".
                                cmn.Text = realPopMenu.Name.Replace("&", "");
                                cmn.UpdateLabel();
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Both workspace menu references and real menu nodes are listed as Child.
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes = {
			new DropPlayloadType(typeof(CUIWSMenuNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Child),
		};
    }
}
