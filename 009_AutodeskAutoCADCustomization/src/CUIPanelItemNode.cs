/*
 * Tree nodes for the contents of a tool panel: toolbar buttons, item separators, the panel
 * separator and toolbar controls, each holding its data object in the node's Tag. Drag-over on an
 * item is forwarded to the parent node, and reordering and command-list drops go to the base
 * class's parent-handling helpers. Deleting an item removes it from the ToolbarItems of the
 * ToolPanel that the parent node holds. The context menus create new panels, rows, flyouts and
 * separators relative to the clicked node.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Node for one ToolbarButton in a panel row or flyout. Subclasses reuse it for separators and
    /// controls by passing their own node type through the protected constructor.
    /// </summary>
    class CUIPanelItemNode : CUIItemTreeNode
    {
        //
        // public declarations:
        // 
        protected CUIPanelItemNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType,
            TreeNodeImageIndex imageIndex, string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
        {
        }

        /// <summary>
        /// Passes a null label so that UpdateLabel sets the text from the button's name.
        /// </summary>
        public CUIPanelItemNode(ToolbarButton tb, CustomizationSection cuiFile)
			: base(cuiFile, tb, NodeTypes.PanelItem, TreeNodeImageIndex.Command, null, false)
        {
            UpdateLabel();
        }

		internal ToolbarButton ToolbarButton
		{
			// Null when the Tag holds something other than a ToolbarButton, such as the
			// ToolbarControl of a control node.
			get { return Tag as ToolbarButton; }
		}

        internal override void UpdateLabel()
        {
            if (ToolbarButton != null)
            {
                // Newlines in the button name become spaces so a multi-line name shows on a single
                // tree line.
                Text = Util.ReplaceNewLineWithSpace(ToolbarButton.Name);
            }
        }

		internal override void OnDragOver(DragEventArgs e)
        {
			// The parent decides whether the dragged data may be dropped, so hovering over an item
			// behaves like hovering over its container.
			CUIParent.OnDragOver(e);
        }

        internal override void cm_Paste_Click(object sender, EventArgs e)
        {
			DoPaste(sender, e, true);
		}

		protected override bool OnDeleteElement()
		{
			// For a row, the parent's Tag is the owning ToolPanel. A flyout parent exposes its
			// panel through its ToolPanel property, and that value takes precedence.
			ToolPanel tlPanel = Parent.Tag as ToolPanel;
            CUIPanelFlyoutNode flout = Parent as CUIPanelFlyoutNode;
            if (flout != null)
            {
                tlPanel = flout.ToolPanel;
            }

            // Returns false and leaves the data unchanged when no panel or Tag is found, or when
            // the button is not among the panel's items.
            if (tlPanel != null && Tag != null)
			{
                if (tlPanel.ToolbarItems.Contains(ToolbarButton))
                {
				    tlPanel.ToolbarItems.Remove(ToolbarButton);	
				    return true;
                }
				return false;
			}
			return false;
		}

        internal override TreeNode OnCommandListDrop(CommandListEntry cle,
                                TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			return parentHandleCommandListDrop(cle, insertionNode, noMode, macroAction);
        }

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

        internal CUIPanelRowNode ParentRowNode
        {
            get
            {
                CUITreeNode parentNode = CUIParent;
                // Walks up the CUIParent chain past flyouts or other intermediate nodes to the
                // nearest row node, and returns null when none lies above.
                while (parentNode != null)
                {
                    if (parentNode is CUIPanelRowNode)
                        return parentNode as CUIPanelRowNode;

                    parentNode = parentNode.CUIParent;
                }
                return null;
            }
        }

        internal CUIPanelNode ParentPanelNode
        {
            get
            {
                // Uses the same upward walk as ParentRowNode but stops at the nearest panel node.
                CUITreeNode parentNode = CUIParent;
                while (parentNode != null)
                {
                    if (parentNode is CUIPanelNode)
                        return parentNode as CUIPanelNode;

                    parentNode = parentNode.CUIParent;
                }
                return null;
            }
        }

        //
        // context menu handling
        //
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            // add new panel / rows
			addEditMenuItem(cm, "CM_NewPanel", new EventHandler(cm_NewPanel_Click));
			addEditMenuItem(cm, "CM_NewRow", new EventHandler(appendNewRow));
			addMenuItem(cm, "CM_NewFlyout", new EventHandler(appendNewFlyout), 
                CUIParent is CUIPanelRowNode && IsEditEnable); // not supported by FBUTTON

            // extra stuff to support UI clean up
			addEditMenuItem(cm, "CM_AddSeparator", new EventHandler(appendPanelItemSeparator));
			addContextMenuRenameDelete(cm, null, new EventHandler(cm_Remove_Click), true);
            addContextMenuDuplicateCopyPaste(cm);
        }

		protected virtual void appendPanelItemSeparator(object sender, EventArgs e)
        {
            addPanelItemSeparator(CUIParent, this);
        }

		protected virtual void appendNewRow(object sender, EventArgs e)
        {
            // ParentRowNode performs the insertion, so the new row goes next to the row that
            // contains this item.
            ParentRowNode.insertNewRow(sender, e);
        }

        protected virtual void appendNewFlyout(object sender, EventArgs e)
        {           
            CUIPanelFlyoutNode node = addPanelFlyout(CUIParent, this);
            // On success, the new flyout is scrolled into view and opened for label editing so it
            // can be named at once.
            if (node != null )
            {
                node.EnsureVisible();
                startLabelEdit(node); 
            }
        }
    }

    /// <summary>
    /// A button node shown as a separator. Its label is always "--", whatever the button holds.
    /// </summary>
    class CUIPanelItemSeparatorNode : CUIPanelItemNode
    {
        //
        // public declarations:
        // 
		public CUIPanelItemSeparatorNode(ToolbarButton tb, CustomizationSection cuiFile)
			: base(cuiFile, tb, NodeTypes.PanelItemSeparator, TreeNodeImageIndex.Command, "--", false)
        {
        }

        //
        // internal declarations:
        //
        internal override void UpdateLabel()
        {
            Text = "--";
        }

    }

    // for the tool panel separator
    //
    class CUIPanelSeparatorNode : CUIItemTreeNode
    {
        public CUIPanelSeparatorNode(CustomizationSection cuiFile)
			: base(cuiFile, null, NodeTypes.PanelSeparator, TreeNodeImageIndex.NoIcon, null, false)
        {
            // The Tag is null, so the label comes from the resource table instead of a data
            // object.
            Text = LocalResources.GetString("TV_PanelSeparator");
        }

		protected override bool OnDeleteElement()
		{
			// nothing to do!
			// let the parent handle this!
			//
			return false;	
		}

        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes,
											TreeNode insertionNode, bool insertAfter)
		{
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(cm_NewPanel_Click));
            addEditMenuItem(cm, "CM_NewRow", new EventHandler(appendNewRow));
        }

        internal void appendNewRow(object sender, EventArgs e)
        {
            // The parent node's Tag is the Panel that carries the upper and lower tool panels.
            Panel tlPanel = Parent.Tag as Panel;
            
            ToolPanel tlMenuGrp = tlPanel.LowerToolPanel;

            // no lower menu panel, create one
            if (tlMenuGrp == null)
            {
                // Without a lower panel, one is created in this file's menu group and tied to the
                // panel at the BACK position. The ToolPanelRef is constructed without keeping a
                // reference to it.
                tlMenuGrp = new ToolPanel(mCUIFile.MenuGroup);
                new ToolPanelRef(tlMenuGrp, tlPanel, PanelPosition.BACK);

                MultiSelectTreeview mstv = MSTreeView;
                CUITreeNode root = CUIParent;

                // The new row node gets the number 1 and the upper panel's row count. It is then
                // found by its ToolPanel tag, scrolled into view and selected.
                root.Nodes.Add(new CUIPanelRowNode(1, tlPanel.UpperToolPanel.Rows, mCUIFile, tlMenuGrp, false));
                TreeNode newNode = mstv.FindTreeNodeTag(tlMenuGrp, root.Nodes);
                newNode.EnsureVisible();
                mstv.SelectedNode = newNode;
            }
            else
            {
                CUIPanelNode panelNode = (Parent as CUIPanelNode);

                // When a lower panel already exists, a row is added to it, again using the upper
                // panel's row count.
                addPanelRow(tlMenuGrp, panelNode, tlPanel.UpperToolPanel.Rows, false, tlPanel.UpperToolPanel.Rows);
            }
		}
    }

    /// <summary>
    /// A panel item for a ToolbarControl rather than a button. It inherits the context menu of
    /// CUIPanelItemNode.
    /// </summary>
    class CUIPanelControlNode : CUIPanelItemNode
    {
		public CUIPanelControlNode(ToolbarControl tc, CustomizationSection cuiFile)
			: base(cuiFile, tc, NodeTypes.PanelControlItem, TreeNodeImageIndex.Command, null, false)
        {
            UpdateLabel();
		}

		internal ToolbarControl PanelControl
		{
			get { return Tag as ToolbarControl; }
		}

        internal override void UpdateLabel()
        {
			// The label is the localized text found under PROP_Value_ followed by the name of the
			// control's type.
			Text = LocalResources.GetString("PROP_Value_" + PanelControl.ControlType.ToString());
		}

		protected override bool OnDeleteElement()
		{
			// The owning panel is read from the parent's Tag. Returns false when there is no panel
			// or the control is not among its items.
			ToolPanel tlPanel = Parent.Tag as ToolPanel;
			if (tlPanel != null && Tag != null)
			{
				if (tlPanel.ToolbarItems.Contains(PanelControl))
				{
					tlPanel.ToolbarItems.Remove(PanelControl);	
					return true;
				}
				return false;
			}
			return false;
		}
    }
}
