/*
 * Builds the tablet-buttons branch of the customization tree: a root node over the
 * ButtonGroupCollection, one click node per button group, and one numbered node per ButtonItem in
 * each group. The root always creates nodes for BUTTONS1 to BUTTONS4 in a fixed order, then adds
 * nodes for custom groups. A click node whose group does not exist yet starts with a null Tag and
 * creates the group the first time its ButtonGroup property is read. Reordering on a click node
 * changes the group's item list first and then rebuilds the children, so their numbers follow the
 * new order.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Root of the tablet-buttons branch. Its Tag is the ButtonGroupCollection, and its label is
    /// given as a resource id.
    /// </summary>
    class CUITabletButtonsNode : CUIContainerTreeNode
    {
        //
        // public declarations:
        //

        // constructor
		public CUITabletButtonsNode(ButtonGroupCollection buttons, CustomizationSection cuiFile)
			: base(cuiFile, buttons, NodeTypes.TabletButtons, TreeNodeImageIndex.TabletButtons, "TV_TabletButtons", true)
        {
        }

        //
        // See [CloneTablet]
        //
        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
                    MultiSelectTreeview.NodeOverMode noMode,
                    ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // Only a click node can take a clone here, so the request is passed to it. Any other
            // target yields null and nothing is cloned.
            if (nodeOver is CUITabletClickNode)
            {                        
                return nodeOver.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
            }

            return null;
        }

        internal override void PopulateChildNodes()
        {
			ButtonGroupCollection buttonGroups = Tag as ButtonGroupCollection;
			
            // default buttons node children have a fixed order.
            // Click, Shift-Click, Ctrl-Click, and Ctrl-Shift-Click
            ButtonGroup btnGroup = buttonGroups.GetGroupByNumber(1);	// BUTTONS1
            // The four standard groups always get a node, even when GetGroupByNumber finds no
            // group, so their labels and order never change.
            populateTabletButtonGroup(this, LocalResources.GetString("TV_Click"), 0, btnGroup, mCUIFile);

            btnGroup = buttonGroups.GetGroupByNumber(2);	// BUTTONS2
            populateTabletButtonGroup(this, LocalResources.GetString("TV_ShiftClick"), 1, btnGroup, mCUIFile);

            btnGroup = buttonGroups.GetGroupByNumber(3);	// BUTTONS3
            populateTabletButtonGroup(this, LocalResources.GetString("TV_CtrlClick"), 2, btnGroup, mCUIFile);

            btnGroup = buttonGroups.GetGroupByNumber(4);	// BUTTONS4
            populateTabletButtonGroup(this, LocalResources.GetString("TV_CtrlShiftClick"), 3, btnGroup, mCUIFile);

            // custom buttons by alias
            ArrayList customBtnGroup = buttonGroups.GetCustomGroups();
            // Custom groups are numbered from 4, after the fixed ones. A group without an alias
            // gets no node but still uses up a number, so idx counts groups, not nodes.
            int idx = 4;
            foreach (ButtonGroup bGrp in customBtnGroup)
            {
                if (bGrp.Aliases.Length > 0)
                {
                    populateTabletButtonGroup(this, bGrp.Aliases[0], idx, bGrp, mCUIFile);
                }
                idx++;
            }
        }

        private void populateTabletButtonGroup(
            CUITreeNode parent, 
            string label, 
			int index, 
            ButtonGroup btnGroup,
            CustomizationSection cuiFile)
        {
            // The node is added even for a null group, so the user can create that group later
            // from the node's context menu.
            CUITabletClickNode node = new CUITabletClickNode(btnGroup, label, cuiFile);
            parent.Nodes.Add(node);

            // there are two cases 1) button group  does not exist, and user have the option
            // to add one. In this case, we want an empty parent node to have the OnNewButtonForTablet()
            // method appened to its context menu.
            // 2) if the group exists, then we want to populate the child nodes.
            if (btnGroup != null)
            {
                node.PopulateChildNodes();
            }
        }
    }

    /// <summary>
    /// Node for one button group, labelled by click modifier or alias. Its Tag is the ButtonGroup,
    /// or null until the group exists.
    /// </summary>
    class CUITabletClickNode : CUIContainerTreeNode
    {
        //
        // public declarations:
        //
        public CUITabletClickNode(ButtonGroup btnGrp, string label, CustomizationSection cuiFile)
			: base(cuiFile, btnGrp, NodeTypes.TabletClick, TreeNodeImageIndex.TabletButtons, label, false)
        {
        }

        public ButtonGroup ButtonGroup
        {
            get 
            {
                // A missing group is created on first access and stored in Tag, so later reads
                // return the same object. The result stays null when the parent's Tag is not a
                // ButtonGroupCollection.
                if (Tag == null)
                {
                    // create a button group that does not exist
                    ButtonGroupCollection buttonGroups = Parent.Tag as ButtonGroupCollection;
                    if (buttonGroups != null)
                    {
                        StringCollection aliases = new StringCollection();
                        if (!Util.IsEmpty(Text))
                        {
                            // The alias is recovered by comparing the node text, ignoring case,
                            // with the four localized labels set by the root. For example, the
                            // Shift-Click label maps to BUTTONS2, and any other text leaves the
                            // alias list empty.
                            if (Util.IsEqualNoCase(Text, LocalResources.GetString("TV_Click")))
                            {
                                aliases.Add("BUTTONS1");
                            }
                            else if (Util.IsEqualNoCase(Text, LocalResources.GetString("TV_ShiftClick")))
                            {
                                aliases.Add("BUTTONS2");
                            }
                            else if (Util.IsEqualNoCase(Text, LocalResources.GetString("TV_CtrlClick")))
                            {
                                aliases.Add("BUTTONS3");
                            }
                            else if (Util.IsEqualNoCase(Text, LocalResources.GetString("TV_CtrlShiftClick")))
                            {
                                aliases.Add("BUTTONS4");
                            }
                        }

                        // The group is built with the collection's owner, the aliases found above
                        // and the default BUTTONPREFIX value.
                        ButtonGroup btnGroup = new ButtonGroup(buttonGroups.Owner, 
                            aliases, default(BUTTONPREFIX)); 
 
                        Tag = btnGroup;
                    }
                }
                return Tag as ButtonGroup;
            }
        }
        
        internal override void PopulateChildNodes()
        {
            // Reading ButtonGroup here can create the group when the node had none.
            ButtonGroup btnGroup = ButtonGroup;
            if (btnGroup != null && btnGroup.ButtonItems != null)
            {
				int idx = 2; // Each Tablet Menu button needs an ID;  the first is the menu, the rest are items.
                foreach (ButtonItem btnItem in btnGroup.ButtonItems)
                {
                    // Numbers run on from 2 in list order, so a group with three items shows nodes
                    // numbered 2, 3 and 4.
                    CUITabletButtonNode node 
						= new CUITabletButtonNode(idx++, btnItem, mCUIFile);
                    Nodes.Add(node);
                }
            }
        }

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
            // The data order changes first, then the children are rebuilt so their numbers match
            // the new positions. The click node's own child collection is returned.
            reOrderingNodes(
                ButtonGroup.ButtonItems, nodes,
                insertionNode, insertAfter);

            rePopulateChildNodes();

			return Nodes;
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle,
                        TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // Command drops and clones use the same static helpers as CUIMouseClickNode, applied
            // to this node's ButtonGroup.
            return CUIMouseClickNode.buttonCLDrop(mCUIFile, ButtonGroup, this,
                        cle, insertionNode, noMode, macroAction);
        }

        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
		    MultiSelectTreeview.NodeOverMode noMode,
		    ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            return CUIMouseClickNode.buttonClone(mCUIFile, ButtonGroup, this,
                        sourceNode, nodeOver, noMode, ref mAction, ref cAction);
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_NewButton", new EventHandler(newTabletButton_Click));
            addContextMenuDuplicateCopyPaste(cm);
        }

        private void newTabletButton_Click(object sender, EventArgs e)
        {
            OnNewTableButton();
        }

        internal void OnNewTableButton()
        {
            // The ButtonItem constructor is given the group. The child nodes are then rebuilt and
            // the last child is scrolled into view.
            new ButtonItem(ButtonGroup);
            rePopulateChildNodes();
            LastNode.EnsureVisible();
        }

        /// <summary>
        /// Tablet button nodes may be dropped onto a click node as its children.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(
			    typeof(CUITabletButtonNode),
			    AllowedDropType.Child)
        };
    }

    /// <summary>
    /// Node for one ButtonItem. Its number is fixed when the node is built and changes only when
    /// the parent rebuilds its children.
    /// </summary>
    class CUITabletButtonNode : CUIItemTreeNode
    {
        //
        // public declarations:
        //

        // constructor
		public CUITabletButtonNode(int idx, ButtonItem buttonItem, CustomizationSection cuiFile)
			: base(cuiFile, buttonItem, NodeTypes.TabletButton, TreeNodeImageIndex.Command, null, false)
        {
            mIndex = idx;

            UpdateLabel();
        }

        // Tag (ButtonItem) - returns the ButtonItem object that this node represents
        //
        public ButtonItem Tag
        {
			// Hides the base Tag behind a ButtonItem-typed view. It is null when the base Tag
			// holds another type.
			get { return base.Tag as ButtonItem; }
			set { base.Tag = value; }
		}

        internal override void UpdateLabel()
        {            
            MenuMacro macro = null;
			// Blank items skip the macro lookup. They show the None text, as does an item whose
			// macro is not found or has no macro object.
			if (!Tag.BlankLine)
			{
				macro = mCUIFile.getMenuMacro(Tag.MacroID);
			}

			string strFormat = LocalResources.GetString("TV_Button");

			if (macro != null && macro.macro != null)
            {
                // The TV_Button format receives the node's number and the name of the assigned
                // macro.
                Text = string.Format(strFormat, mIndex, macro.macro.Name);
            }
            else
            {
                Text = string.Format(strFormat, mIndex, LocalResources.GetString("TV_None"));
			}
        }

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
            // Reordering, cloning and command drops all go to the base class's parent-handling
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
			addEditMenuItem(cm, "CM_NewButton", new EventHandler(newTabletButton_Click));
			addEditMenuItem(cm, "CM_ClearAssignment", new EventHandler(clearAssignment_Click));
			addEditMenuItem(cm, "CM_Delete", new EventHandler(cm_Remove_Click));
            addContextMenuDuplicateCopyPaste(cm);            
        }

		protected override bool OnDeleteElement()
		{
			ButtonGroup buttonGroup = Parent.Tag as ButtonGroup;
			// Removes the item from the group held in the parent's Tag. Returns false when there
			// is no such group or the item is not in it.
			if (buttonGroup != null && buttonGroup.ButtonItems.Contains(Tag))
			{
				buttonGroup.ButtonItems.Remove(Tag);
				return true;
			}
			return false;	
		}

        private void clearAssignment_Click(object sender, EventArgs e)
        {
			// Acts on every selected node, not only this one, and skips selected nodes whose Tag
			// is not a ButtonItem.
			foreach (CUITreeNode node in MSTreeView.SelectedNodes)
			{
				ButtonItem btnItem = node.Tag as ButtonItem;
				if (btnItem != null)
				{
					// remove any assignment
					mCUIFile.BlankButtonItem(btnItem);

					// update UI
					node.UpdateLabel();
				}
			}
		}

        private void newTabletButton_Click(object sender, EventArgs e)
        {
            // Adding a button from a child is delegated to the parent click node, so the new item
            // goes into the same group.
            CUITabletClickNode cuiRootNode = Parent as CUITabletClickNode;
            cuiRootNode.OnNewTableButton();
        }

        //
        // private member variables:
        //
        private int mIndex;

        /// <summary>
        /// Button nodes may be dropped only as siblings of other button nodes.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(
                typeof(CUITabletButtonNode),
                AllowedDropType.Sibling)
        };

    }
}
