/*
 * Presents a section's mouse button assignments as a three-level tree: a container, one click node
 * per button group, and one node per button item showing its index and assigned macro name. The
 * container looks up groups 1 through 4 plus any custom groups and adds a click node for each one
 * found. Click nodes load their buttons lazily. Command-list drops and button clones go through
 * shared static helpers. These reassign an existing button's macro, fill the first blank button,
 * or add a new button item, and they also handle tablet button nodes.
 */
using System;
using Autodesk.AutoCAD.CAL;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIMouseButtonsNode : CUIContainerTreeNode
    {
        public CUIMouseButtonsNode(ButtonGroupCollection buttons, CustomizationSection cuiFile) : 
            base(cuiFile, buttons,NodeTypes.MouseButtons ,TreeNodeImageIndex.MouseButtons,"TV_MouseButtons",true )
        {
        }
        #region CLONE
        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // Only drops over a click node are accepted, and the click node performs the clone
            // against its own button group.
            if (nodeOver is CUIMouseClickNode)
                return nodeOver.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);

            return null;
        }
        #endregion

        internal override void PopulateChildNodes()
        {
            // With no mouse button collection in the menu group, the container stays empty.
            if (mCUIFile.MenuGroup.MouseButtons == null)
                return;

            MouseButtonGroupCollection mouseBtn = mCUIFile.MenuGroup.MouseButtons;
            // Groups 1 to 4 get fixed localized labels, and populateMouseButtonGroup skips any
            // number that returns no group.
            ButtonGroup bGroup = mouseBtn.GetGroupByNumber(1);

            populateMouseButtonGroup(this, LocalResources.GetString("TV_Click"), bGroup, mCUIFile);

            bGroup = mouseBtn.GetGroupByNumber(2);
            populateMouseButtonGroup(this, LocalResources.GetString("TV_ShiftClick"), bGroup, mCUIFile);

            bGroup = mouseBtn.GetGroupByNumber(3);
            populateMouseButtonGroup(this, LocalResources.GetString("TV_CtrlClick"), bGroup, mCUIFile);

            bGroup = mouseBtn.GetGroupByNumber(4);
            populateMouseButtonGroup(this, LocalResources.GetString("TV_CtrlShiftClick"), bGroup, mCUIFile);


            ArrayList customGroups = mouseBtn.GetCustomGroups();
            int btnIdx = 4;

            // Custom groups are labelled by their first alias, and a group with no aliases gets no
            // node.
            foreach (ButtonGroup bg in customGroups)
            {
                if (bg.Aliases.Length > 0)
                    populateMouseButtonGroup(this, bg.Aliases[0], bg, mCUIFile);
                btnIdx++;
            }
        }


        private void populateMouseButtonGroup(CUITreeNode parent, String label, ButtonGroup btnGroup, CustomizationSection cuiFile)
        {
            if (btnGroup != null)
            {
                // The click node's Tag is the button group, which its ButtonGroup property and its
                // child population read.
                CUIMouseClickNode clickNode = new CUIMouseClickNode(btnGroup, label, cuiFile);
                parent.Nodes.Add(clickNode);
                clickNode.PopulateChildNodes();
            }
        }
    }

    internal class CUIMouseClickNode : CUIContainerTreeNode
    {
        public CUIMouseClickNode(ButtonGroup btnGrp, String label, CustomizationSection cuiFile) :
            base(cuiFile, btnGrp, NodeTypes.MouseClick,TreeNodeImageIndex.MouseButtonClick ,label, false)
        {
           // While this flag is set, PopulateChildNodes adds only a placeholder instead of the
           // buttons.
           this.mLazyLoad = true;
        }

        /// <summary>
        /// This operator will fake the creation of the ButtonGroup for the Mouse button that has no corresponding Button Group to link to
        /// </summary>
        public ButtonGroup ButtonGroup
        {
            get
            {
                // When Tag is null and the parent's Tag is a ButtonGroupCollection, a group is
                // built whose alias is chosen by comparing the node text case-insensitively
                // against the four standard click labels; for example, the Shift+Click label
                // yields AUX2. Text matching none of them gives an empty alias list. The new group
                // is stored in Tag, so later reads return the same instance. If the parent's Tag
                // is not a collection, null is returned.
                if (Tag == null)
                {
                    ButtonGroupCollection btnColl = Parent.Tag as ButtonGroupCollection;
                    if (btnColl != null)
                    {
                        System.Collections.Specialized.StringCollection mouseAliases = new System.Collections.Specialized.StringCollection();
                        if (!Util.IsEmpty(Text))
                        {
                            if(Util.IsEqualNoCase( Text , LocalResources.GetString("TV_Click")))
                                mouseAliases.Add("AUX1");
                            else if(Util.IsEqualNoCase( Text , LocalResources.GetString("TV_ShiftClick") ) )
                                mouseAliases.Add("AUX2");
                            else if(Util.IsEqualNoCase( Text, LocalResources.GetString("TV_CtrlClick") ) )
                                mouseAliases.Add("AUX3");
                            else if(Util.IsEqualNoCase( Text ,LocalResources.GetString("TV_CtrlShiftClick") ))
                                mouseAliases.Add("AUX4");
                        }
                        ButtonGroup tempGroup = new ButtonGroup(btnColl.Owner, mouseAliases, default(BUTTONPREFIX));
                        Tag = tempGroup;
                    }
                }
                return Tag as ButtonGroup;
            }
        }

        internal override void PopulateChildNodes()
        {
            if (this.mLazyLoad)
            {
                createLazyNode();
                return;
            }
            
            ButtonGroup btnGroup = ButtonGroup;
            if (btnGroup != null && btnGroup.ButtonItems != null)
            {
                // Create one child node for each button.
                Int32 mouseButtonIndex = 2;
                // Labels number the buttons from 2 in the group's item order, so the first item
                // shows 2 and the next shows 3.
                foreach (ButtonItem button in btnGroup.ButtonItems)
                {
                    CUIMouseButtonNode n = new CUIMouseButtonNode( mouseButtonIndex++,button, mCUIFile);
                    Nodes.Add(n);
                }
            }
        }



        #region DRAG/DROP

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // Reorders the group's ButtonItems, then rebuilds the children so every label is
            // renumbered in the new order.
            reOrderingNodes(ButtonGroup.ButtonItems, nodes, insertionNode, insertAfter);
            rePopulateChildNodes();
            return Nodes;
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            return buttonCLDrop(mCUIFile, ButtonGroup, this, cle, insertionNode, noMode, macroAction);
        }
        #endregion

        #region CLONE

        internal static TreeNode buttonCLDrop(CustomizationSection cui, ButtonGroup btnGroup, CUITreeNode tn, CommandListEntry cle, TreeNode insertionNode,
            MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // Entries whose source is the control list are rejected outright.
            if (cle.Source == CommandList.kControl)
                return null;

            // The dropped entry's macro is first cloned into this section; if that yields no
            // macro, nothing is assigned.
            MenuMacro menuMac = CUITreeNode.cloneMenuMacro(cui, cle.MenuMacro);
            if (menuMac == null)
                return null;

            return updateOrAssignMacro(cui, btnGroup, tn, menuMac, insertionNode, noMode);
        }

        static TreeNode updateOrAssignMacro(CustomizationSection cui, ButtonGroup btnGroup, CUITreeNode btnGroupNode, MenuMacro menuMac,
            TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode)
        {

            // A drop onto the middle of an existing mouse or tablet button replaces that button's
            // macro in place and relabels it. If that node's tag is not a ButtonItem, the drop
            // ends with null.
            if (noMode == MultiSelectTreeview.NodeOverMode.Middle && insertionNode != null)
            {
                if ((insertionNode is CUIMouseButtonNode || insertionNode is CUITabletButtonNode))
                {
                    ButtonItem bi = insertionNode.Tag as ButtonItem;
                    if (bi != null)
                    {
                        bi.MacroID = menuMac.ElementID;
                        (insertionNode as CUITreeNode).UpdateLabel();
                        return insertionNode;
                    }
                    return null;
                }
            }
            
            ButtonItem blankBtnItem = null;
            // The group node is expanded before its buttons are searched.
            btnGroupNode.Expand();
            if (btnGroup != null && btnGroup.ButtonItems != null)
            {
                // Otherwise the first blank button in the group takes the macro, so blank slots
                // are filled before any button is added. Its node is then found by tag so its
                // label can be refreshed.
                foreach (ButtonItem itm in btnGroup.ButtonItems)
                {
                    if (itm.BlankLine)
                    {
                        blankBtnItem = itm;
                        break;
                    }
                }
            }
            if (blankBtnItem != null)
            {
                blankBtnItem.MacroID = menuMac.ElementID;
               CUITreeNode n = btnGroupNode.MSTreeView.FindTreeNodeTag(blankBtnItem, btnGroupNode.Nodes) as CUITreeNode;
                n.UpdateLabel();
                return n;
            }
            else
            {
                // With no blank slot, a new button item is made for the macro. A node labelled
                // with the group's item count plus one is added: a mouse button node under a click
                // node, and a tablet button node otherwise.
                ButtonItem btnItem = new ButtonItem (btnGroup, menuMac);
                CUITreeNode btnNode = null;
                if (btnGroupNode is CUIMouseClickNode)
                    btnNode = new CUIMouseButtonNode((btnGroup.ButtonItems.Count + 1), btnItem, cui);
                else
                    btnNode = new CUITabletButtonNode((btnGroup.ButtonItems.Count + 1), btnItem, cui);

                btnGroupNode.Nodes.Add(btnNode);
                return btnNode;
            }
        }


        internal static TreeNode buttonClone(CustomizationSection destCui, ButtonGroup destBtnGroup, CUITreeNode destBtnGrpNode, 
            CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // The source button's referenced macro is cloned into the destination section, then
            // assigned by the same rules as a command-list drop. The method returns null whether
            // or not an assignment happened.
            ButtonItem itemClone = sourceNode.Tag as ButtonItem;

            MenuMacro menuMac = cloneMenuMacro(destCui, itemClone.MenuMacroReference);
            if (menuMac == null)
                return null;

            updateOrAssignMacro(destCui, destBtnGroup, destBtnGrpNode, menuMac, nodeOver, noMode);

            return null;
        }

        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            return buttonClone(mCUIFile, this.ButtonGroup, this, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
        }

        #endregion

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {            
            this.addEditMenuItem(cm, "CM_NewButton", new EventHandler(this.newMouseButton_Click));
            this.addContextMenuDuplicateCopyPaste(cm);
        }

        private void newMouseButton_Click(object sender, EventArgs e)
        {
            OnNewMouseButton();
        }

        internal void OnNewMouseButton()
        {
            // A new ButtonItem is created for this group, the children are rebuilt, and the last
            // node is scrolled into view. The node whose tag is the new item is selected if one is
            // found.
            ButtonItem btn = new ButtonItem(this.Tag as ButtonGroup);
            rePopulateChildNodes();
            LastNode.EnsureVisible();
            TreeNode tnNode = MSTreeView.FindTreeNodeTag(btn, this.Nodes);
            if (tnNode != null)
                MSTreeView.SelectedNode = tnNode;
        }

        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { new DropPlayloadType(typeof(CUIMouseButtonNode), AllowedDropType.Child) };
    }


    internal class CUIMouseButtonNode : CUIItemTreeNode
    {
        /// <summary>
        /// The display index shown in the label. It is supplied by the creator, not derived from
        /// the item's position.
        /// </summary>
        private int mIndex;

        public CUIMouseButtonNode(int idx, ButtonItem buttonItem, CustomizationSection cuiFile) :
            base(cuiFile, buttonItem, NodeTypes.MouseButton, TreeNodeImageIndex.Command, null, false)
        {
            mIndex = idx;
            UpdateLabel();
        }

        /// <summary>
        /// Hides the base Tag with a ButtonItem-typed view, so a tag of any other type reads as
        /// null.
        /// </summary>
        public ButtonItem Tag
        {
            get { return base.Tag as ButtonItem; }
            set { base.Tag = value; }
        } 
      

        internal override void UpdateLabel()
        {
            String name;
            MenuMacro mm = null;
            // Blank buttons skip the macro lookup, so they show the localized none text.
            if (Tag.BlankLine == false)
                mm = mCUIFile.getMenuMacro(Tag.MacroID);

            String labelFmt = LocalResources.GetString("TV_Button");

            if ((mm != null) && (mm.macro != null))
                name = mm.macro.Name;
            else
                name = LocalResources.GetString("TV_None");
            // The localized format receives the index first and the macro name (or the none text)
            // second.
            this.Text = String.Format(labelFmt, mIndex, name);
        }
        #region ClONE

        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
        }

        #endregion

        #region DRAG/DROP

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            return parentHandleCommandListDrop(cle, insertionNode, noMode, macroAction);
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        #endregion

        #region ContextMenu
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            this.addEditMenuItem(cm, "CM_ClearAssignment", new EventHandler(this.clearAssignment_Click));  
            this.addEditMenuItem(cm, "CM_NewButton", new EventHandler(this.newMouseButton_Click));
            this.addEditMenuItem(cm, "CM_Delete", new EventHandler(this.cm_Remove_Click));

            this.addContextMenuDuplicateCopyPaste(cm);
        }
 
        protected override bool OnDeleteElement()
        {
            ButtonGroup btnGroup = Parent.Tag as ButtonGroup;
            // The item is removed from the parent group's items only when it is there; otherwise
            // false is reported.
            if (btnGroup != null && btnGroup.ButtonItems.Contains(Tag))
            {
                btnGroup.ButtonItems.Remove(Tag);
                return true;
            }
            return false;
        }

        private void clearAssignment_Click(object sender, EventArgs e)
        {
            // Applies to every selected node: each item's macro is blanked through the section and
            // its label refreshed.
            foreach (CUITreeNode n in MSTreeView.GetOrderedSelection())
            {
                ButtonItem btnItem = n.Tag as ButtonItem;
                if (btnItem != null)
                {//clear
                    mCUIFile.BlankButtonItem(btnItem);
                    n.UpdateLabel();
                }
            }
        }
        /// <summary>
        /// Delegates to the parent click node, so New Button on a button adds to that button's own
        /// group.
        /// </summary>
        private void newMouseButton_Click(object sender, EventArgs e)
        {
            (Parent as CUIMouseClickNode).OnNewMouseButton();
        }
  
        #endregion


        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { new DropPlayloadType(
            typeof(CUIMouseButtonNode), AllowedDropType.Sibling) };
    }
}
