/*
 * Tree-view node for a RibbonRowPanel, a sub-panel whose rows appear as numbered row nodes. It
 * builds its children, clones dropped rows into itself, and offers context menu commands to add
 * panels, rows and sub-panels or to turn itself into a RibbonFoldPanel. Conversion runs only when
 * CanConvert2FoldPanel agrees. It then swaps the model element in the parent row and this node in
 * the parent's node list at the same index, keeping tree and customization data in step.
 * Reordering among siblings is handed to the parent.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization {
    class CUIRibbonRowPanelNode : CUIRibbonContainerTreeNode {
        public CUIRibbonRowPanelNode(RibbonRowPanel rp, CustomizationSection cuiFile)
            : base(cuiFile, rp, NodeTypes.RibbonRowPanel, TreeNodeImageIndex.RibbonSubPanel) {
        }

        internal RibbonRowPanel RowPanel {
            get { return Tag as RibbonRowPanel; }
        }

        internal override void PopulateChildNodes() {
            // Only items that are RibbonRow get a number, starting at 1; for example, items row,
            // other, row are labelled with 1 and 2.
            int nRows = 1;
            // With a null item list the node simply gets no children.
            if (RowPanel.Items == null)
                return;
            foreach (RibbonItem item in RowPanel.Items) {
                RibbonRow row = item as RibbonRow;
                if (row != null) {
                    CUIRibbonRowNode rowNode = new CUIRibbonRowNode(row, CUIFile);
                    rowNode.Text = string.Format(LocalResources.GetString("TV_Row"), nRows++);
                    // Each row node fills its own children before it is added, so the whole
                    // subtree is built in one call.
                    rowNode.PopulateChildNodes();
                    Nodes.Add(rowNode);
                }
            }
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction) {
            // Only a row node that carries a row can be cloned here; any other source returns
            // null, meaning nothing was added.
            CUIRibbonRowNode rowNode = sourceNode as CUIRibbonRowNode;
            if (rowNode == null || rowNode.Row == null)
                return null;
            // The copy is owned by this panel and appended at the end of its items whatever
            // nodeOver and noMode say. The new tree node is added last too, matching that
            // position.
            RibbonRow row =new RibbonRow(RowPanel);
            row.CopyFrom(rowNode.Row);
            RowPanel.Items.Add(row);
            

            CUIRibbonRowNode newNode = new CUIRibbonRowNode(row, CUIFile);
            Nodes.Add(newNode);
            // The panel is marked modified and the new row is returned, so the caller sees the
            // clone took place.
            RowPanel.SetIsModified();
            return row;
        }

        protected override void addContextMenuItems(ContextMenuStrip cm) {
            addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewPanel", cm_NewRibbonPanel_Click);
            
            addEditMenuItem(cm, "CM_NewRow", cm_NewRibbonRow_Click);
            addEditMenuItem(cm, "CM_NewSub_Panel", cm_NewRibbonSubPanel_Click);
            addMenuItemSeparator(cm);
            // The convert entry is always listed but enabled only when conversion is possible and
            // editing is allowed.
            addMenuItem(cm, "CM_Convert2FoldPanel", cm_Convert2FoldPanel_Click, CanConvert2FoldPanel() && IsEditEnable);
            addContextMenuRenameDeleteNoSeparator(cm, null, cm_Remove_Click, false);
            addContextMenuDuplicateCopyPaste(cm);
        }

        protected override void cm_Remove_Click(object sender, System.EventArgs e) {
            // Removal is delegated to the tree view, which acts on the current selection rather
            // than on this node alone.
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        protected override bool OnDeleteElement() {
            // A sub-panel sits inside a row, so it is removed from that parent row's items; with
            // any other parent nothing changes, and true still comes back.
            CUIRibbonRowNode rowNode = (Parent as CUIRibbonRowNode);
            if (rowNode != null && RowPanel != null) {
                rowNode.Row.Items.Remove(RowPanel);
            }
            return true;
        }

        protected void cm_NewRibbonSubPanel_Click(object sender, System.EventArgs e) {
            // The new sub-panel is created by the parent node, so it becomes a sibling of this
            // one. It then gets a first row, and both are scrolled into view.
            if (Parent != null && Parent is CUITreeNode) {
                
                CUIRibbonRowPanelNode rowPanelNode = (Parent as CUITreeNode).CreateNewRibbonRowPanel();
                if (rowPanelNode != null) {
                    rowPanelNode.EnsureVisible();
                    CUIRibbonRowNode rowNode = rowPanelNode.CreateNewRibbonRow();
                    if (rowNode != null) {
                        rowNode.EnsureVisible();
                    }
                }
            }
        }

        protected void cm_Convert2FoldPanel_Click(object sender, System.EventArgs e) {
            if (!CanConvert2FoldPanel())
                return;

            CUIRibbonRowNode prNode = Parent as CUIRibbonRowNode;
            if (prNode == null)
                return;

            // The customization section comes from the model element here, not from the node's
            // CUIFile.
            CustomizationSection cs = RowPanel.CustomizationSection;

            RibbonFoldPanel foldPanel = new RibbonFoldPanel(prNode.Row);
            CUIRibbonFoldPanelNode foldPanelNode = new CUIRibbonFoldPanelNode(foldPanel, cs);
            // Relies on CanConvert2FoldPanel: an empty sub-panel passes that check but has no
            // Items[0], so it yields an empty fold panel.
            if (RowPanel.Items.Count > 0)
            foreach (RibbonItem item in (RowPanel.Items[0] as RibbonRow).Items) {
                // Items with a ButtonStyle property, found by reflection, are switched to large
                // with text; items without it are moved unchanged.
                System.Reflection.PropertyInfo pl = item.GetType().GetProperty("ButtonStyle");
                if (null != pl) {
                    pl.SetValue(item, RibbonButtonStyle.LargeWithText, null);
                }
                // Each item is added to the fold panel with a new node from the factory, so the
                // fold panel node is already filled before it is inserted.
                foldPanel.Items.Add(item);
                foldPanelNode.Nodes.Add(CUIRibbonItemNode.Create(cs, item));
            }
            int nIndex = -1;
            // If the sub-panel is no longer in the parent row, the method stops here and no swap
            // is made.
            nIndex = prNode.Row.Items.IndexOf(RowPanel);
            if (-1 == nIndex)
                return;
            // Remove then Insert at the same index keeps the fold panel where the sub-panel was.
            // Example: a sub-panel at index 2 of five items leaves the fold panel at index 2, with
            // the count still five.
            prNode.Row.Items.Remove(nIndex);

            prNode.Row.Items.Insert(nIndex, foldPanel);


            // The same swap is made on the tree side, so node order mirrors item order.
            nIndex = prNode.Nodes.IndexOf(this);
            if (-1 == nIndex)
                return;

            prNode.Nodes.RemoveAt(nIndex);
            prNode.Nodes.Insert(nIndex, foldPanelNode);
            // The parent row then repopulates its children, and the fold panel node is scrolled
            // into view.
            prNode.rePopulateChildNodes();
            foldPanelNode.EnsureVisible();
        }

        protected bool CanConvert2FoldPanel() {
            // Zero items counts as convertible. Exactly one item must be a row whose items all
            // pass IsValidChildType. Two or more items, or a single item that is not a row, rule
            // conversion out.
            if (RowPanel.Items.Count == 0)
                return true;
            if (RowPanel.Items.Count == 1) {
                RibbonRow row = RowPanel.Items[0] as RibbonRow;
                if (row == null)
                    return false;
                foreach (RibbonItem item in row.Items) {
                    if (!RibbonFoldPanel.IsValidChildType(item))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only rows may be dropped into this node as children; every other listed type may only be
        /// dropped beside it.
        /// </summary>
        new public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
            new DropPlayloadType(typeof(CUIRibbonRowPanelNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonRowNode), AllowedDropType.Child),
            new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonToggleButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonDataBoundDropDownNode), AllowedDropType.Sibling)
        };

       
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter) {
            // Reordering is handled by the parent, since this node's place is among the parent's
            // items.
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }
    }
} // Autodesk.AutoCAD.Customization
