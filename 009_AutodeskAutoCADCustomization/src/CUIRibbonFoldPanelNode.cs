/*
 * Represents a ribbon fold panel as a node in the customization tree, and keeps the node's
 * children in step with the panel's Items list. Children are limited to plain, command, toggle and
 * split buttons and to data-bound drop-downs. That limit is checked for pasted items, for dragged
 * tree nodes and, through IsValidRibbonControlType, for ribbon controls dropped from the command
 * list. Clones, command-list drops and reorders each change both FoldPanel.Items and the tree's
 * Nodes, and clones and reorders then flag the panel as modified. Items added by cloning or by a
 * command-list drop get the small button style without text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.AutoCAD.Customization;
using System.Windows.Forms;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Internal.Customize;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRibbonFoldPanelNode : CUIRibbonContainerTreeNode
    {
        /// <summary>
        /// Drag-drop table for this node: each listed node type may be dropped into a fold panel as
        /// a child, and the table has no sibling entries.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
        {
            new DropPlayloadType (typeof (CUIRibbonButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonCommandButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonSplitButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonDataBoundDropDownNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonToggleButtonNode), AllowedDropType.Child)
        };

        /// <summary>
        /// Accepts exactly the five node types listed in AllowedDragDropPayLoadTypes. A null
        /// argument gives false, because the is checks fail on null.
        /// </summary>
        public static bool IsValidChildType(TreeNode childNode)
        {
            if (childNode is CUIRibbonButtonNode || childNode is CUIRibbonCommandButtonNode ||
                childNode is CUIRibbonSplitButtonNode || childNode is CUIRibbonDataBoundDropDownNode ||
                childNode is CUIRibbonToggleButtonNode)
                return true;
            return false;
        }

        /// <summary>
        /// Looks up the control by uid in RibbonContent. An unknown uid, or a control that is not a
        /// toggle button, button, split button or data-bound drop-down, gives false.
        /// </summary>
        private static bool IsValidRibbonControlType(string uid)
        {
            Autodesk.Windows.RibbonItem ribbonControl = RibbonContent.GetRibbonControl(uid, false);
            if (ribbonControl == null)
                return false;
            if (!(ribbonControl is Autodesk.Windows.RibbonToggleButton || ribbonControl is Autodesk.Windows.RibbonButton || 
                ribbonControl is Autodesk.Windows.RibbonSplitButton || ribbonControl is Autodesk.AutoCAD.Ribbon.RibbonDataBoundDropDown))
                return false;
            return true;
        }

        /// <summary>
        /// Uses the same static type list as paste, so dropped tree nodes and pasted nodes follow
        /// one rule.
        /// </summary>
        protected override bool IsChildAcceptableByParent(TreeNode childNode)
        {
            return CUIRibbonFoldPanelNode.IsValidChildType(childNode);
        }

        /// <summary>
        /// Paste needs every copied entry to be either a command-list entry holding a menu macro or
        /// a tree node of an accepted child type, and editing must be enabled. Example: a macro
        /// entry plus a split button node passes, but adding a row node fails at that node and
        /// stops the loop. An empty copy list leaves fineToCopy true, so the result then rests on
        /// IsEditEnable alone.
        /// </summary>
        internal override bool IsPasteAllowed()
        {
            bool fineToCopy = true;
            foreach (object item in MainForm.mainTab.mCopiedItems)
            {
                // Null entries are skipped. An entry that is neither a CommandListEntry nor a
                // TreeNode becomes null under the as cast, so IsValidChildType rejects it.
                if (item != null)
                {
                    if (item is CommandListEntry)
                    {
                        if ((item as CommandListEntry).isMenuMacro == false)
                        {
                            fineToCopy = false;
                            break;
                        }
                    }
                    else if (!IsValidChildType(item as TreeNode))
                    {
                        fineToCopy = false;
                        break;
                    }
                }
            }
            return fineToCopy && IsEditEnable;
        }

        /// <summary>
        /// The drop stays allowed only when the base check passes, this node's type has a non-Stop
        /// entry in mAllowedCommandListDropTypes, and the dragged list holds at least one menu
        /// macro. Otherwise the effect is forced to None.
        /// </summary>
        internal override void OnCommandListDragOver(CommandList cmdList, ref System.Windows.Forms.DragDropEffects effect)
        {
            base.OnCommandListDragOver(cmdList, ref effect);
            if (effect == System.Windows.Forms.DragDropEffects.None)
                return;
            Type myType = this.GetType();
            foreach (DropPlayloadType allowedType in CUITreeNode.mAllowedCommandListDropTypes)
            {
                if (allowedType.NodeType == myType)
                {
                    if (allowedType.DropType != AllowedDropType.Stop)
                    {
                        foreach (Object entry in cmdList)
                        {
                            // The first macro found is enough to keep the effect that the base
                            // method chose.
                            if (((CommandListEntry)entry).isMenuMacro)
                                return;
                        }
                        // A matching type was found but the list holds no macro, so the search
                        // stops and the drop is rejected below.
                        break;
                    }
                }
            }
            // Reached when no non-Stop entry matches this type or when no macro was found.
            effect = System.Windows.Forms.DragDropEffects.None;
        }
        public CUIRibbonFoldPanelNode(RibbonFoldPanel rp, CustomizationSection cuiFile)
          : base(cuiFile, rp, NodeTypes.RibbonFoldPanel, TreeNodeImageIndex.RibbonSubPanel, null, false)
        {
        }
        /// <summary>
        /// Gives null when Tag is not a RibbonFoldPanel.
        /// </summary>
        internal RibbonFoldPanel FoldPanel
        {
            get
            {
                return Tag as RibbonFoldPanel;
            }
        }
        /// <summary>
        /// Builds one tree node per non-null item through CUIRibbonItemNode.Create, and fills each
        /// child's own children before adding it. Nothing is added when Items is null. An item for
        /// which Create returns null is left out of the tree, so tree indices can differ from Items
        /// indices.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            switch (FoldPanel.Items == null)
            {
                case (true):
                    return;
            }
            foreach (RibbonItem item in FoldPanel.Items)
            {
                switch (item != null)
                {
                    case (true):
                        {
                            CUIRibbonContainerTreeNode childNode = CUIRibbonItemNode.Create(CUIFile, item);
                            switch (childNode != null)
                            {
                                case (true):
                                    childNode.PopulateChildNodes();
                                    Nodes.Add(childNode);
                                    break;
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Makes a new instance of the source item's runtime type and copies the source into it;
        /// the true argument lets a non-public parameterless constructor be used. The copy is
        /// parented to the menu group and placed next to the node under the cursor, in both Items
        /// and Nodes. Returns the new item, or null when the source is not a ribbon container node.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            CUIRibbonContainerTreeNode src = sourceNode as CUIRibbonContainerTreeNode;
            if (src == null)
                return null;

            RibbonItem item = null;
            item = (RibbonItem)Activator.CreateInstance(src.Item.GetType(), true);
            item.Parent = CUIFile.MenuGroup;
            item.CopyFrom(src.Item);

            CUIRibbonItemNode rItem = nodeOver as CUIRibbonItemNode;
            int position = -1;
            int positionInTreeNodes = -1;
            if (rItem != null && rItem.Item != null)
            {
                position = FoldPanel.Items.IndexOf(rItem.Item);
                positionInTreeNodes = Nodes.IndexOf(nodeOver);
            }

            if (rItem != null && rItem.Item != null)
            {
                position = FoldPanel.Items.IndexOf(rItem.Item);
                positionInTreeNodes = Nodes.IndexOf(nodeOver);
            }

            CUIRibbonContainerTreeNode newNode = CUIRibbonItemNode.Create(CUIFile, item);

            //Assigning default style to SplitButton and ToggleButton
            PropertyInfo property = item.GetType().GetProperty("ButtonStyle");
            // Reflection sets ButtonStyle on any item type that has that property. Item types
            // without it keep the copied style.
            if (null != property)
                property.SetValue(item, RibbonButtonStyle.SmallWithoutText, null);

            // Middle mode, or a target found in neither list, appends to the end. Above inserts at
            // the target's index, and any other mode inserts after it. Example: a target at Items
            // index 2 and tree index 2, in a mode other than Middle or Above, puts the copy at
            // index 3 in both lists.
            if (noMode == MultiSelectTreeview.NodeOverMode.Middle || -1 == position || -1 == positionInTreeNodes)
            {
                FoldPanel.Items.Add(item);
                Nodes.Add(newNode);
            }
            else if (noMode == MultiSelectTreeview.NodeOverMode.Above)
            {
                FoldPanel.Items.Insert(position, item);
                Nodes.Insert(positionInTreeNodes, newNode);
            }
            else
            {
                FoldPanel.Items.Insert(position + 1, item);
                Nodes.Insert(positionInTreeNodes + 1, newNode);
            }
            this.FoldPanel.SetIsModified();
            return item;
        }

        internal override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            CommandList cmdList = (CommandList)e.Data.GetData(typeof(CommandList));
            if (cmdList != null && cmdList.Count > 0)
            {
                foreach (Object obj in cmdList)
                {
                    CommandListEntry command = (CommandListEntry)obj;
                }
            }
            else
            {
                // Tree-node drags are checked by the base method first. A dragged row panel is
                // then refused unless this node's parent is a panel source node.
                base.OnDragOver(e);
                if (e.Effect != System.Windows.Forms.DragDropEffects.None)
                {
                    MultiSelectTreeview.DragDropNodes nodeData = e.Data.GetData(typeof(MultiSelectTreeview.DragDropNodes)) as MultiSelectTreeview.DragDropNodes;
                    if (nodeData != null && nodeData.PointOfDrag.GetType() == typeof(CUIRibbonRowPanelNode))
                    {
                        if (!(this.Parent is CUIRibbonPanelSourceNode))
                        {
                            e.Effect = System.Windows.Forms.DragDropEffects.None;
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A ribbon control outside the accepted types, or any toolbar control, shows the
        /// CUI.FoldPanelContents task dialog and returns null. Every other entry is inserted by
        /// CUIRibbonRowNode.CommandListDrop, and the control of the resulting node is set to the
        /// small style without text.
        /// </summary>
        internal static TreeNode CommandListDrop(CustomizationSection cui, RibbonItem ribbonElement, TreeNode ribbonElementNode,
            CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if ((cle.IsRibbonControl && !IsValidRibbonControlType(cle.Uid)) || (cle.IsToolbarControl))
            {

                Autodesk.Windows.TaskDialog invalidFPContentsDialog = Autodesk.Windows.TaskDialog.CreateFromFile(AcadTaskDialogs.Source(), "CUI.FoldPanelContents", (Dictionary<string, string>)null);
                invalidFPContentsDialog.Show();
                return null;
            }

            // The row routine also handles a RibbonFoldPanel target, inserting into that panel's
            // Items.
            TreeNode node = CUIRibbonRowNode.CommandListDrop(cui, ribbonElement, ribbonElementNode, cle, insertionNode, noMode, macroAction);
            // Each node type exposes its control through a differently named property, so each
            // type needs its own branch. A null control or any other node type is returned
            // unchanged.
            if (node is CUIRibbonButtonNode)
            {
                CUIRibbonButtonNode button = (node as CUIRibbonButtonNode);
                if (button.Button != null)
                    button.Button.ButtonStyle = RibbonButtonStyle.SmallWithoutText;
            }
            else if (node is CUIRibbonCommandButtonNode)
            {
                CUIRibbonCommandButtonNode button = (node as CUIRibbonCommandButtonNode);
                if (button.Button != null)
                    button.Button.ButtonStyle = RibbonButtonStyle.SmallWithoutText;
            }
            else if (node is CUIRibbonToggleButtonNode)
            {
                CUIRibbonToggleButtonNode button = (node as CUIRibbonToggleButtonNode);
                if (button.Button != null)
                    button.Button.ButtonStyle = RibbonButtonStyle.SmallWithoutText;
            }
            else if (node is CUIRibbonSplitButtonNode)
            {
                CUIRibbonSplitButtonNode splitButton = (node as CUIRibbonSplitButtonNode);
                if (splitButton.SplitButton != null)
                    splitButton.SplitButton.ButtonStyle = RibbonButtonStyle.SmallWithoutText;
            }
            else if (node is CUIRibbonDataBoundDropDownNode)
            {
                CUIRibbonDataBoundDropDownNode dropDownButton = (node as CUIRibbonDataBoundDropDownNode);
                if (dropDownButton.DataBoundDropDown != null)
                    dropDownButton.DataBoundDropDown.ButtonStyle = RibbonButtonStyle.SmallWithoutText;
            }
            return node;
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // Middle drops pass this panel's last child, from getLastNode, as the insertion node.
            // Other modes pass null, which leaves the placement to the fallbacks in
            // CommandListDrop.
            return CUIRibbonFoldPanelNode.CommandListDrop(this.mCUIFile, this.Tag as RibbonItem, this, cle, MultiSelectTreeview.NodeOverMode.Middle == noMode ? getLastNode(this) : null, noMode, macroAction);
        }

        protected override void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            this.addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(this.cm_NewRibbonPanel_Click));
            addEditMenuItem(cm, "CM_NewFoldPanel", new EventHandler(this.cm_NewRibbonFoldPanel_Click));
            this.addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_Convert2SubPanel", new EventHandler(this.cm_Convert2SubPanel_Click));
            addMenuItem(cm, "CM_Rename", null, false);
            this.addMenuItem(cm, "CM_Delete", new EventHandler(this.cm_Remove_Click), IsEditEnable);
            this.addContextMenuDuplicateCopyPaste(cm);
        }
        protected override void cm_Remove_Click(object sender, System.EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }
        /// <summary>
        /// Removes the fold panel from its parent row's Items only when the parent tree node is a
        /// row, and returns true in every case.
        /// </summary>
        protected override bool OnDeleteElement()
        {
            CUIRibbonRowNode rowParentNode = this.Parent as CUIRibbonRowNode;
            if (rowParentNode != null && this.FoldPanel != null)
                rowParentNode.Row.Items.Remove(FoldPanel);
            return true;
        }

        protected void cm_NewRibbonSubPanel_Click(object sender, EventArgs e)
        {
            if (Parent != null && Parent is CUITreeNode)
            {
                CUIRibbonFoldPanelNode tpl = (Parent as CUITreeNode).CreateNewRibbonFoldPanel();
                if (tpl != null)
                {
                    tpl.EnsureVisible();
                    CUIRibbonRowNode row = tpl.CreateNewRibbonRow();
                    if (row != null)
                        row.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Dropping onto another fold panel hands the reordering to the parent, because the two
        /// panels are siblings. Otherwise the dragged children are moved within FoldPanel.Items,
        /// the tree is rebuilt from that list, and the panel is flagged as modified.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            if (insertionNode.GetType() == this.GetType())
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            ReOrderingNodes(FoldPanel.Items, nodes, insertionNode, insertAfter);
            this.rePopulateChildNodes();
            FoldPanel.SetIsModified();
            return Nodes;
        }

        /// <summary>
        /// Replaces this fold panel with a new row panel that holds one new row, and moves all of
        /// the fold panel's items into that row. Does nothing when the parent node is not a row.
        /// </summary>
        protected void cm_Convert2SubPanel_Click(object sender, System.EventArgs e)
        {
            CUIRibbonRowNode parentRowNode = this.Parent as CUIRibbonRowNode;
            if (parentRowNode == null)
                return;

            CustomizationSection cui = this.FoldPanel.CustomizationSection;

            RibbonRowPanel subPanel = new RibbonRowPanel(parentRowNode.Row);
            CUIRibbonRowPanelNode subPanelNode = new CUIRibbonRowPanelNode(subPanel, cui);
            RibbonRow rRow = new RibbonRow(subPanel);
            CUIRibbonRowNode rowNode = new CUIRibbonRowNode(rRow, cui);
            subPanel.Items.Add(rRow);
            subPanelNode.Nodes.Add(rowNode);

            // The items are added to the new row before the fold panel's position is looked up. If
            // the fold panel is not in the parent row, the method returns with the parent row left
            // unchanged.
            foreach (RibbonItem item in FoldPanel.Items)
            {
                rRow.Items.Add(item);
                rowNode.Nodes.Add(CUIRibbonItemNode.Create(cui, item));
            }
            int index = -1;
            index = parentRowNode.Row.Items.IndexOf(FoldPanel);
            if (-1 == index)
                return;
            // Removing and then inserting at the same index keeps the sub-panel in the fold
            // panel's slot. Example: [A, F, B] with F at index 1 becomes [A, S, B].
            parentRowNode.Row.Items.Remove(index);
            parentRowNode.Row.Items.Insert(index, subPanel);
            index = parentRowNode.Nodes.IndexOf(this);
            if (-1 == index)
                return;
            parentRowNode.Nodes.RemoveAt(index);
            parentRowNode.Nodes.Insert(index, subPanelNode);
            parentRowNode.rePopulateChildNodes();
            subPanelNode.EnsureVisible();
        }
    }
}
