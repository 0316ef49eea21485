/*
 * Tree-view node for a RibbonCommandButton kept in the node's Tag. It builds a one-line label from
 * the display name or, failing that, from the referenced macro's name. On delete it removes the
 * button from the ribbon element behind its parent node. It adds quick access toolbar commands to
 * its context menu when it sits on such a toolbar, either directly or inside a split button there.
 * Removal from either kind of quick access toolbar also marks the toolbar modified and raises its
 * modified event.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Customization {
    class CUIRibbonCommandButtonNode : CUIRibbonItemNode    {
        public CUIRibbonCommandButtonNode(RibbonCommandButton ribbonButton, CustomizationSection cuiFile)
            : base(cuiFile, ribbonButton, NodeTypes.RibbonItem, TreeNodeImageIndex.Command) {
            UpdateLabel();
        }

        internal RibbonCommandButton Button {
            get { return Tag as RibbonCommandButton; }
        }

        internal override void UpdateLabel() {
            if (Button != null) {
                // A null or empty display name falls through to the macro name; if both are
                // missing, the label keeps whatever Text it already had.
                if (!string.IsNullOrEmpty(Button.DisplayName)) {
                    Text = Util.ReplaceNewLineWithSpace(Button.DisplayName);
                }
                else if (Button.MenuMacroReference != null) {
                    Text = Util.ReplaceNewLineWithSpace(Button.MenuMacroReference.macro.Name);
                }
            }
        }

        protected override bool OnDeleteElement() {
            // The parent's type decides which collection loses the button. The tests form one
            // else-if chain, so only the first matching type is handled, and true comes back even
            // when nothing matched.
            if (Parent is CUIRibbonRowNode) {
                CUIRibbonRowNode rowNode = (Parent as CUIRibbonRowNode);
                if (rowNode.Row != null && Button != null) {
                    rowNode.Row.Items.Remove(Button);
                }
            }
            else if (Parent is CUIRibbonFoldPanelNode) {
                CUIRibbonFoldPanelNode fpNode = (Parent as CUIRibbonFoldPanelNode);
                if (Button != null) {
                    fpNode.FoldPanel.Items.Remove(Button);
                }
            }
            else if (Parent is CUIRibbonSplitButtonNode) {
                CUIRibbonSplitButtonNode splitButtonNode = (Parent as CUIRibbonSplitButtonNode);
                if (splitButtonNode.SplitButton != null && Button != null) {
                    splitButtonNode.SplitButton.Items.Remove(Button);
                }
            }
            else if (Parent is CUIWSQuickAccessToolbarNode) {
                // The workspace toolbar node exposes its toolbar through GetQATToolbar rather than
                // a property, and the null check below covers a missing toolbar.
                QuickAccessToolbar qatToolbar = (Parent as CUIWSQuickAccessToolbarNode).GetQATToolbar();
                if (qatToolbar != null && Button != null) {
                    qatToolbar.RibbonItems.Remove(Button);
                    // SetIsModified then FireModifiedEvent flag the toolbar as changed and notify
                    // listeners; the row, fold panel and split button branches do neither.
                    qatToolbar.SetIsModified();
                    qatToolbar.FireModifiedEvent();
                }
            }
            else if (Parent is CUIQATToolbarNode) {
                QuickAccessToolbar qatToolbar = (Parent as CUIQATToolbarNode).QATToolbar;
                if (qatToolbar != null && Button != null) {
                    qatToolbar.RibbonItems.Remove(Button);
                    qatToolbar.SetIsModified();
                    qatToolbar.FireModifiedEvent();
                }
                    
            }
            return true;
        }

        protected override void addContextMenuItems(ContextMenuStrip cm) {
            // Example: a button whose parent is a split button that itself sits under a quick
            // access toolbar node gets the three toolbar entries. A button under a row does not,
            // but both get rename, delete, duplicate, copy and paste.
            bool bAdd = Parent is CUIQATToolbarNode;
            if (!bAdd && Parent is CUIRibbonSplitButtonNode) {
                var cuiRibbonSplitButtonNode = Parent as CUIRibbonSplitButtonNode;
                if (cuiRibbonSplitButtonNode != null) {
                    bAdd = cuiRibbonSplitButtonNode.Parent is CUIQATToolbarNode;
                }
            }
            if (bAdd) {
                addEditMenuItem(cm, "CM_InsertSeparator", appendQATToolbarItemSeparator);
                addEditMenuItem(cm, "CM_New_QuickAccessToolbar", cm_NewQATToolbar_Click);
                addEditMenuItem(cm, "CM_NewDropdown", appendQATToolbarNewFlyout);
            }

            addContextMenuRenameDelete(cm, null, cm_Remove_Click, true);
            addContextMenuDuplicateCopyPaste(cm);
        }
             
        void appendQATToolbarItemSeparator(object sender, EventArgs e) {
            // Passes this node as both arguments to the shared helper that adds a separator beside
            // it.
            addQATToolbarItemSeparator(this, this);
        }

        /// <summary>
        /// Hides the base list with new. These node types may be dropped next to this button as
        /// siblings, and none may be dropped as children.
        /// </summary>
        new public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonRowPanelNode), AllowedDropType.Sibling),
        };
    }
} // Autodesk.AutoCAD.Customization
