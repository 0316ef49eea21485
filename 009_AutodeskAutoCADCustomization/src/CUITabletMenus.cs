/*
 * Builds the tablet-menus branch of the tree: a root over the TabletMenuCollection, one numbered
 * node per TabletMenu, one row node per menu row and one column node per cell. Rows are labelled
 * with letters and columns with numbers, and each cell's TabletMenuItem is found by its row and
 * column in the menu's flat item list. Labels are computed when nodes are created, so reordering
 * menus or relabelling a row rebuilds the affected child nodes to keep them in step with the data.
 * A command dropped on a row is assigned either to the cell under the cursor or to the first
 * unassigned cell in that row.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Root of the tablet-menus branch. Its Tag is the TabletMenuCollection.
    /// </summary>
    class CUITabletMenusNode : CUIContainerTreeNode
    {
        //
        // public declarations:
        //

        // constructor
		public CUITabletMenusNode(TabletMenuCollection root, CustomizationSection cuiFile)
			: base(cuiFile, root, NodeTypes.TabletMenus, TreeNodeImageIndex.TabletMenus, "TV_TabletMenus", true)
        {
        }

		// TabletMenus - returns the tabletMenues collection for this node
		//
		public TabletMenuCollection TabletMenus
		{
			get 
			{ 
				return Tag as TabletMenuCollection; 
			}
		}

		//
        // internal declarations:
        //

        // overriden methods
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
			// The collection order changes first. The rebuild then renumbers the menu labels,
			// which come from each menu's position.
			TreeNodeCollection newNodes = reOrderingNodes(
											TabletMenus,
											nodes,
											insertionNode, insertAfter);

			rePopulateChildNodes();
			
			return newNodes;
		}

		internal override void PopulateChildNodes()
		{
			TabletMenuCollection tabletMenus = TabletMenus;
			// Menus are numbered from 1 in collection order, and each menu node builds its rows
			// immediately.
			int i = 1;

            foreach (TabletMenu tabletMenu in tabletMenus)
            {
                CUITabletMenuNode node = new CUITabletMenuNode(tabletMenu, i++, mCUIFile);

                Nodes.Add(node);

                node.PopulateChildNodes();
            }
		}

        //
        // [CloneTabletMenu]
        // Clone a CUITabletMenuNode onto the TabletMenu collection of this CUITabletMenusNode
        // If the node is dropped onto a CUITabletMenuNode, this method will also check whether
        // the location in the collection to be inserted. 
        // This case merely corresponds to setting the NodeOverMode value
        //
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // Only tablet menu nodes are cloned. When the drop lands on a menu node, the insertion
            // target's TabletMenu becomes the destination; otherwise the destination stays null.
            // The flag tells whether noMode differs from its enum's default value. The method
            // returns null in every case.
            if (sourceNode is CUITabletMenuNode && TabletMenus != null)
            {
                TabletMenu sourceTabletMenu = sourceNode.Tag as TabletMenu;
                TabletMenu destTabletMenu = null;
                if (nodeOver is CUITabletMenuNode)
                {
                    destTabletMenu = CUITreeNode.getInsertionNodeTag(nodeOver,
                                        noMode != default(MultiSelectTreeview.NodeOverMode))  as TabletMenu;
                }

                TabletMenus.Clone(sourceTabletMenu, destTabletMenu);
            }
            return null;
		}
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addContextMenuDuplicateCopyPaste(cm);
        }

        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(
                typeof(CUITabletMenuNode),
                AllowedDropType.Child)
        };
    }

    /// <summary>
    /// Node for one TabletMenu, labelled with the number the root passes in. For example, the
    /// second menu shows 2 in the TV_TabletMenu format.
    /// </summary>
    class CUITabletMenuNode : CUIContainerTreeNode
    {
        //
        // public declarations:
        //

        // constructor
		public CUITabletMenuNode(TabletMenu tblMenu, int idx, CustomizationSection cuiFile)
			: base(cuiFile, tblMenu, NodeTypes.TabletMenu, TreeNodeImageIndex.TabletMenus, null, false)
        {
			string strFormat = LocalResources.GetString("TV_TabletMenu");
			Text = string.Format(strFormat, idx);
        }

		public TabletMenu Tag
		{
			get { return base.Tag as TabletMenu; }
			set { base.Tag = value; }
		}

        internal override void UpdateLabel()
        {
            // table menus depend on their row nodes for labels
            // so update its rows
            rePopulateChildNodes(); 
        }

        internal override void PopulateChildNodes()
        {
            TabletMenu tblMenu = Tag;
            
			// Only Rows drives this loop. One row node is created per row, numbered from 0, and
			// each row reads the column count itself.
			int cols = tblMenu.Columns;
			int rows = tblMenu.Rows;
			int itemIdx = 0;

            // add row nodes
            //
            for (int rIdx = 0; rIdx < rows; rIdx++)
            {
                CUITabletMenuRowNode node 
                    = new CUITabletMenuRowNode(itemIdx++, mCUIFile, tblMenu);

                Nodes.Add(node);
                
                node.PopulateChildNodes();
            }
        }

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addMenuItem(cm, "CM_Delete", cm_Remove_Click, IsEditEnable);
            addContextMenuDuplicateCopyPaste(cm);
        }

		internal override void cm_Paste_Click(object sender, EventArgs e)
		{
			DoPaste(sender, e, true);
		}

		protected override bool OnDeleteElement()
		{
			TabletMenuCollection tabletMenus = Parent.Tag as TabletMenuCollection;
			// Removes the menu from the collection held in the parent's Tag. Returns false when
			// the menu is not in it.
			if (tabletMenus.Contains(Tag))
			{
				tabletMenus.Remove(Tag);
				return true;
			}
			return false;	
		}

        /// <summary>
        /// Tablet menu nodes may be dropped only as siblings of other tablet menu nodes.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
			new DropPlayloadType(
				typeof(CUITabletMenuNode),
				AllowedDropType.Sibling)
        };
    }

    /// <summary>
    /// Node for one row of a tablet menu. Its Tag is the whole TabletMenu, and mRow is the
    /// zero-based row number.
    /// </summary>
    class CUITabletMenuRowNode : CUIContainerTreeNode
    {
        //
        // public declarations:
        //

        // constructor
		public CUITabletMenuRowNode(int row, CustomizationSection cuiFile, TabletMenu tabletMenu)
			: base(cuiFile, tabletMenu, NodeTypes.TabletMenuRow, TreeNodeImageIndex.TabletMenus, null, false)
        {
            mRow = row;
            InternalUpdateLabel();
        }

        //
        // internal declarations:
        //

        internal void InternalUpdateLabel()
        {
			string strFormat = LocalResources.GetString("TV_Row");

			string id = "";
            TabletMenu tabletMenu = base.Tag as TabletMenu;
            // The width of the label comes from the largest row index. With 30 rows the largest
            // index is 29, which needs two base-26 digits, so maxDigit is 2; with 26 or fewer rows
            // it is 1.
            int maxRows = tabletMenu.Rows - 1;
            int maxDigit = 0;

            do
            {
                maxDigit++;
                maxRows /= 26;
            }
            while (maxRows > 0);
            
            // convert row to base 26 on alphabel 'A' - 'Z'
            int tempRow = mRow;

            // Letters are built from the lowest digit up, with A standing for 0. Row 27 gives 27 %
            // 26 = 1 (B), then 1 (B), so BB; row 26 gives BA.
            do
            {
                id = string.Format("{0}", (char)('A' + tempRow % 26)) + id;
                tempRow /= 26;
            }
            while (tempRow > 0);

            // Short ids are padded on the left with A, the zero digit. With 30 rows, row 0 becomes
            // AA and row 25 becomes AZ.
            for (; id.Length < maxDigit; id = 'A' + id)
            {
                // insert extra 'A's
            }

			Text = string.Format(strFormat, id);
        }

        protected override bool OnDeleteElement()
        {
            // Reports success without changing the menu data.
            return true;
        }

        internal override void UpdateLabel()
        {
            // A row's label depends on the whole menu, so the parent menu node is asked to rebuild
            // all of its rows.
            CUITabletMenuNode parentNode = Parent as CUITabletMenuNode;

            if (parentNode != null)
            {
                parentNode.UpdateLabel();
            }
        }

        internal override void PopulateChildNodes()
		{
            // Cells are taken from the menu's flat item list in row-major order.
            TabletMenu tblMenu = Parent.Tag as TabletMenu;
			int cols = tblMenu.Columns;

            for (int cIdx = 0; cIdx < cols; cIdx++)
            {
                // With 5 columns, row 2 and zero-based column 3 give index 13, which is shown as
                // column 4.
                int idx = (mRow * cols) + cIdx;
				TabletMenuItem tabletItem;

				if (idx < tblMenu.TabletMenuItems.Count)
				{
					tabletItem = (TabletMenuItem)tblMenu.TabletMenuItems[idx];
				}
				else
				{
					// we should always have enough ButtonItem loaded from file,
					// but if the user inserted a new row, we need to create the 
					//
					tabletItem = new TabletMenuItem(tblMenu); 
				}

                CUITabletMenuColumnNode cNode 
                    = new CUITabletMenuColumnNode(tabletItem, cIdx + 1, mCUIFile);

                Nodes.Add(cNode);
            }
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle,
                TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // Entries whose source is the control list are refused.
            if (cle.Source == CommandList.kControl)
			{
				// ContextMenu macro's only
				return null;
			}

			// The entry's macro is cloned into this file first, and a null clone ends the drop.
			MenuMacro macro = CUITreeNode.cloneMenuMacro(mCUIFile, cle.MenuMacro);
			if (macro == null)
			{
				return null;
			}

            // drag drop handling
            if (noMode == MultiSelectTreeview.NodeOverMode.Middle
                && insertionNode != null
                && insertionNode is CUITabletMenuColumnNode)
            {
                // A drop onto the middle of a column node assigns the macro to that cell,
                // replacing any earlier assignment, and relabels only that node.
                TabletMenuItem tabletItem = insertionNode.Tag as TabletMenuItem;
                if (tabletItem != null)
                {
                    tabletItem.MacroID = macro.ElementID;
                    (insertionNode as CUITreeNode).UpdateLabel();
                    return insertionNode;
                }
            }
			else
			{
				// look for the first unassigned one
				TabletMenuItem blankTabletMenuitem = null;
				foreach (TreeNode node in Nodes)
				{
					// find the first blank item
					//
					TabletMenuItem tabletItem = node.Tag as TabletMenuItem;
					if (tabletItem != null && tabletItem.BlankLine)
					{
						blankTabletMenuitem = tabletItem;
						break;
					}
				}
				
				// When every cell in the row already has a macro, an alert is shown and null is
				// returned.
				if (blankTabletMenuitem != null)
				{
					blankTabletMenuitem.MacroID = macro.ElementID;                    
					// The column node for the chosen item is found by its Tag among this row's
					// children, then relabelled and returned.
					CUITreeNode node = MSTreeView.FindTreeNodeTag(blankTabletMenuitem, this.Nodes) as CUITreeNode;
					node.UpdateLabel();
					return node;
				}
				else
				{
					MainForm.ShowAlert(LocalResources.GetString("MSG_AllNodeAssigned"));
				}
			}

            return null;
        }
        
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addContextMenuDuplicateCopyPaste(cm);
        }

        //
        // private member variables:
        //
        private int mRow;

        /// <summary>
        /// The empty list means no node type may be dropped onto a row.
        /// </summary>
        public new static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
        };

    }

    /// <summary>
    /// Node for one cell of a tablet menu row. mIndex is the one-based column number shown in its
    /// label.
    /// </summary>
    class CUITabletMenuColumnNode : CUIItemTreeNode
    {
        //
        // public declarations:
        //

        // constructor
		public CUITabletMenuColumnNode(TabletMenuItem tabletItem, int idx, CustomizationSection cuiFile)
			: base(cuiFile, tabletItem, NodeTypes.TabletMenuColumn, TreeNodeImageIndex.Command, null, false)
        {
            mIndex = idx;
            UpdateLabel();
        }

        public TabletMenuItem Tag
        {
			get { return base.Tag as TabletMenuItem; }
			set { base.Tag = value; }
		}

        protected override bool OnDeleteElement()
        {
            // Reports success without changing the menu data.
            return true;
        }
        
        /// <summary>
        /// [UpdateMenuMacroLabel]
        /// </summary>
        internal override void UpdateLabel()
        {            
			string strFormat = LocalResources.GetString("TV_Column");
			
			MenuMacro menuMacro = null;
            // Blank cells skip the macro lookup. They, and cells whose macro is not found, show
            // the column number with an empty name.
            if (!Tag.BlankLine)
            {
                menuMacro = mCUIFile.getMenuMacro(Tag.MacroID);
            }
			if (menuMacro != null && menuMacro.macro != null)
			{
				Text = string.Format(strFormat, mIndex, menuMacro.macro.Name);
			}
			else
			{
				Text = string.Format(strFormat, mIndex, "");
			}
		}

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
            // Reordering, cloning and command drops go to the base class's parent-handling
            // helpers.
            return parentHandleReordering(nodes, insertionNode, insertAfter);						
		}

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle,
                TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			return parentHandleCommandListDrop(cle, insertionNode, noMode, macroAction);
        }

        // context menu handling
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
			addEditMenuItem(cm, "CM_ClearAssignment", new EventHandler(clearAssignment_Click));
            addContextMenuDuplicateCopyPaste(cm);
        }

		internal override void cm_Paste_Click(object sender, EventArgs e)
		{
			DoPaste(sender, e, true);
		}

		private void clearAssignment_Click(object sender, EventArgs e)
		{
			// Clears every selected cell, not only this one, and relabels each. Other selected
			// node types are skipped.
			foreach (CUITreeNode node in MSTreeView.SelectedNodes)
			{
				TabletMenuItem tblMenuItem = node.Tag as TabletMenuItem;
				if (tblMenuItem != null)
				{
					// remove any assignment
					mCUIFile.BlankTabletMenuItem(tblMenuItem);

					// update UI
					node.UpdateLabel();
				}
			}
		}

        //
        // private member variables:
        //
        private int mIndex;

        /// <summary>
        /// The empty list means no node type may be dropped onto a cell.
        /// </summary>
        public new static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
        };
    }
}
