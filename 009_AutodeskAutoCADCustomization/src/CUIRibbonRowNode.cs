/*
 * Represents a ribbon row as a tree node and keeps its child nodes matched to Row.Items. A row
 * accepts panels, fold panels, buttons, drop-downs, controls, split buttons and separators as
 * children, and accepts rows and panel breaks as siblings. The static CommandListDrop turns a
 * command-list entry into a ribbon item, either a looked-up ribbon control or a command button
 * copied from the entry's menu macro. It inserts that item into a row, fold panel or split button,
 * which is why CUIRibbonFoldPanelNode reuses it. Paste is refused unless the row sits directly
 * under a panel source node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Customization;
using System.Windows.Forms;
using Autodesk.Windows;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Internal.Windows;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRibbonRowNode : CUIRibbonContainerTreeNode
    {
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
        {
            new DropPlayloadType (typeof (CUIRibbonRowNode), AllowedDropType.Sibling),
            new DropPlayloadType (typeof (CUIRibbonRowPanelNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonFoldPanelNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonCommandButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonToggleButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonDataBoundDropDownNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonControlNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonSplitButtonNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonItemSeparatorNode), AllowedDropType.Child),
            new DropPlayloadType (typeof (CUIRibbonPanelSlideoutSeparatorNode), AllowedDropType.Sibling)
        };
        public CUIRibbonRowNode(RibbonRow row, CustomizationSection cuiFile)
          : base(cuiFile, row, NodeTypes.RibbonRow, TreeNodeImageIndex.RibbonRow, null, false)
        {
        }
        /// <summary>
        /// Gives null when Tag is not a RibbonRow.
        /// </summary>
        internal RibbonRow Row
        {
            get
            {

                return Tag as RibbonRow;
            }
        }

        /// <summary>
        /// Dropping onto another row hands the reordering to the parent. Otherwise the dragged
        /// children are moved within Row.Items, the tree is rebuilt from that list, and the row is
        /// flagged as modified.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            if (insertionNode.GetType() == this.GetType())
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            ReOrderingNodes(Row.Items, nodes, insertionNode, insertAfter);
            this.rePopulateChildNodes();
            Row.SetIsModified();
            return Nodes;
        }

        /// <summary>
        /// Requires Row and Row.Items to be non-null. Fold panels and sub-panels share one counter
        /// that starts at 1. Example: a row holding [button, fold panel, sub-panel] labels them
        /// fold panel 1 and sub-panel 2, and the button keeps the text that Create gave it.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            int i = 1;
            foreach (RibbonItem item in Row.Items)
            {
                switch (item != null)
                {
                    case (true):
                        {
                            CUIRibbonContainerTreeNode childNode = CUIRibbonItemNode.Create(CUIFile, item);
                            switch (childNode != null)
                            {
                                case (true):
                                    if (childNode is CUIRibbonFoldPanelNode)
                                        childNode.Text = string.Format(LocalResources.GetString("TV_FoldPanel"), i++);
                                    else if (childNode is CUIRibbonRowPanelNode)
                                        childNode.Text = LocalResources.GetString("TV_Sub_Panel") + (i++).ToString();
                                    childNode.PopulateChildNodes();
                                    Nodes.Add(childNode);
                                    break;
                            }
                            break;
                        }
                }
            }
        }

        internal override bool IsPasteAllowed()
        {
            if (!(this.Parent is CUIRibbonPanelSourceNode))
                return false;
            return base.IsPasteAllowed();
        }
        /// <summary>
        /// Copies and places the source item the same way CUIRibbonFoldPanelNode.OnCloneNode does,
        /// but leaves ButtonStyle as copied. A row panel is not cloned into a row whose parent is
        /// itself a row panel.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            CUIRibbonRowNode dest = this as CUIRibbonRowNode;
            CUIRibbonContainerTreeNode src = sourceNode as CUIRibbonContainerTreeNode;
            if (dest == null || src == null)
                return null;
            if (this.Parent is CUIRibbonRowPanelNode && sourceNode is CUIRibbonRowPanelNode)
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
                position = Row.Items.IndexOf(rItem.Item);
                positionInTreeNodes = dest.Nodes.IndexOf(nodeOver);
            }
            CUIRibbonContainerTreeNode newNode = CUIRibbonItemNode.Create(CUIFile, item);
            if (noMode == MultiSelectTreeview.NodeOverMode.Middle || -1 == position || -1 == positionInTreeNodes)
            {
                Row.Items.Add(item);
                dest.Nodes.Add(newNode);
            }
            else if (noMode == MultiSelectTreeview.NodeOverMode.Above)
            {
                Row.Items.Insert(position, item);
                dest.Nodes.Insert(positionInTreeNodes, newNode);
            }
            else
            {
                Row.Items.Insert(position + 1, item);
                dest.Nodes.Insert(positionInTreeNodes + 1, newNode);
            }
            Row.SetIsModified();
            return item;
        }

        internal override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            // A command-list drag is refused as soon as one entry is neither a menu macro nor a
            // ribbon control. An empty list falls through to the tree-node checks.
            CommandList cmdList = (CommandList)e.Data.GetData(typeof(CommandList));
            if (cmdList != null && cmdList.Count > 0)
            {
                foreach (Object obj in cmdList)
                {
                    CommandListEntry command = (CommandListEntry)obj;
                    if (!command.isMenuMacro && !command.IsRibbonControl)
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.None;
                        return;
                    }
                }
            }
            else
            {
                // For tree-node drags a dragged row panel is refused unless this row's parent is a
                // panel source node.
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
        /// A ribbon-control entry is looked up by uid, named by its display name or else its
        /// command name, and given the uid as its Id. A macro entry becomes a RibbonCommandButton
        /// copied from the macro. A missing control or missing macro gives null.
        /// </summary>
        internal static TreeNode CommandListDrop(CustomizationSection cui, RibbonItem ribbonElement, TreeNode ribbonElementNode,
            CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            RibbonItem item = null;
            string name = null;
            if (cle.IsRibbonControl == true)
            {
                item = GetRibbonControl(ribbonElement, cle.Uid);
                if (item == null)
                    return null;
                item.Text = name = (cle.CommandDisplayName == null ? cle.CommandName : cle.CommandDisplayName);
                item.Id = cle.Uid;
            }
            else
            {
                MenuMacro mMacro = cle.MenuMacro;
                if (mMacro == null)
                    return null;
                RibbonCommandButton commandButton = new RibbonCommandButton(ribbonElement);
                commandButton.CopyFrom(mMacro.macro);
                item = commandButton;
            }
            if (item == null)
                return null;
            // The insertion target is resolved with the after flag set unless the mode is Above.
            // With no target and no insertion node, the first child is used instead. With no
            // children at all, the index is the child count (0) or 0, so an empty element always
            // receives the item at 0.
            TreeNode tn = getInsertionNode(insertionNode, MultiSelectTreeview.NodeOverMode.Above != noMode);
            if (tn == null && insertionNode == null)
                tn = ribbonElementNode.FirstNode;
            int index = (tn != null ? tn.Index : ((MultiSelectTreeview.NodeOverMode.Above != noMode) ? ribbonElementNode.Nodes.Count : 0));
            if (ribbonElement is RibbonRow)
                (ribbonElement as RibbonRow).Items.Insert(index, item);
            else if (ribbonElement is RibbonFoldPanel)
                (ribbonElement as RibbonFoldPanel).Items.Insert(index, item);
            else if (ribbonElement is RibbonSplitButton)
            {
                // For split buttons the index moves back by one, with 0 as the floor, so 3 becomes
                // 2. No tree node is created in this branch, and the result is whatever node the
                // tree view finds tagged with the item.
                index = (index > 0) ? --index : 0;
                (ribbonElement as RibbonSplitButton).Items.Insert(index, item);
                return (ribbonElementNode.TreeView as MultiSelectTreeview).FindTreeNodeTag(item, ribbonElementNode.Nodes);
            }
            else
                return null;
            CUIRibbonContainerTreeNode newNode = CUIRibbonItemNode.Create(cui, item);
            // Uses the same index for the tree as for Items, so this relies on child nodes lining
            // up with item positions.
            ribbonElementNode.Nodes.Insert(index, newNode);
            // Returns the node found by its tag rather than newNode directly.
            return (ribbonElementNode.TreeView as MultiSelectTreeview).FindTreeNodeTag(item, ribbonElementNode.Nodes);
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // Entries that are neither macros nor ribbon controls are rejected before the shared
            // routine runs.
            if (!cle.isMenuMacro && !cle.IsRibbonControl)
                return null;
            return CUIRibbonRowNode.CommandListDrop(this.mCUIFile, this.Tag as RibbonItem, this, cle, MultiSelectTreeview.NodeOverMode.Middle == noMode ? getLastNode(this) : null, noMode, macroAction);
        }

        protected override void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            bool valid = !(this.Parent is CUIRibbonPanelSourceNode);
            this.addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(this.cm_NewRibbonPanel_Click));
            addEditMenuItem(cm, "CM_NewRow", new EventHandler(this.cm_NewRibbonRow_Click));
            // The sub-panel and fold-panel entries are passed true only when the row sits directly
            // under a panel source node.
            addMenuItem(cm, "CM_NewSub_Panel", new EventHandler(this.cm_NewRibbonSubPanel_Click), valid == false);
            addMenuItem(cm, "CM_NewFoldPanel", new EventHandler(this.cm_NewFoldPanel_Click), valid == false);
            addEditMenuItem(cm, "CM_NewDropdown", new EventHandler(this.appendRibbonNewFlyout));
            addEditMenuItem(cm, "CM_AddSeparator", new EventHandler(this.appendRibbonItemSeparator));
            this.addContextMenuRenameDelete(cm, null, new EventHandler(this.cm_Remove_Click), false);
            this.addContextMenuDuplicateCopyPaste(cm);
        }
        protected override void cm_Remove_Click(object sender, System.EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }
        /// <summary>
        /// Creates a fold panel under this row and scrolls to it. A null result is ignored.
        /// </summary>
        protected virtual void cm_NewFoldPanel_Click(object sender, EventArgs e)
        {
            CUIRibbonFoldPanelNode fp = this.CreateNewRibbonFoldPanel();
            if (fp != null)
                fp.EnsureVisible();
        }
        /// <summary>
        /// A null Row gives false. Otherwise the row is removed from the Items of its parent's
        /// element, whether that parent is a panel source, a row panel or a split button. Any other
        /// parent leaves the data unchanged, but true is still returned.
        /// </summary>
        protected override bool OnDeleteElement()
        {
            if (this.Row == null)
                return false;
            if (Parent is CUIRibbonPanelSourceNode)
                (Parent as CUIRibbonPanelSourceNode).PanelSource.Items.Remove(Row);
            else if (Parent is CUIRibbonRowPanelNode)
                (Parent as CUIRibbonRowPanelNode).RowPanel.Items.Remove(Row);
            else if (Parent is CUIRibbonSplitButtonNode)
                (Parent as CUIRibbonSplitButtonNode).SplitButton.Items.Remove(Row);
            return true;
        }
    }
}
