/*
 * Tree-view node for a RibbonControlBase kept in Tag, a control identified by its Id rather than
 * by a macro. On creation it takes its label from the control's own Text or, when that is empty,
 * from the live ribbon item found by Id. It then writes that label back to the control so later
 * UpdateLabel calls keep it. Deleting removes the control from the parent's row, split button or
 * quick access toolbar. A control that the toolbar service reports as a default item is not
 * removed from a workspace quick access toolbar.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.AutoCAD.ApplicationServices;


namespace Autodesk.AutoCAD.Customization {
    class CUIRibbonControlNode : CUIRibbonItemNode{
        public CUIRibbonControlNode(RibbonControlBase ribbonControl, CustomizationSection cuiFile)
            : base(cuiFile, ribbonControl, NodeTypes.RibbonItem, TreeNodeImageIndex.RibbonControl) {
                // The live item is looked up by Id first in the ribbon, then among quick access
                // toolbar controls of a non-zero document; both lookups may give null.
                Autodesk.Windows.RibbonItem rc =RibbonContent.GetRibbonControl(ribbonControl.Id, false);
                if (rc == null) {
                    rc = RibbonContent.GetNonZeroDocumentQATControl(ribbonControl.Id);
                }
                if (!string.IsNullOrEmpty(ribbonControl.Text)) {
                    Text = ribbonControl.Text;
                }
                else {
                    if (rc != null) {
                        // A non-empty Name wins over Text; for example, with Name empty and Text
                        // set, the ribbon item's Text becomes the label.
                        if (string.IsNullOrEmpty(rc.Name)) {
                            Text = rc.Text;
                        }
                        else { 
                            Text = rc.Name;
                        }
                        // The label is stored back on the customization element so that
                        // UpdateLabel, which reads only Control.Text, shows the same label. If no
                        // live item is found and the control has no text, the constructor leaves
                        // Text untouched.
                        ribbonControl.Text = Text;
                    }
                }        
        }

        internal RibbonControlBase Control {
            get { return Tag as RibbonControlBase; }
        }

        /// <summary>
        /// Unlike the constructor, this consults only the element's own Text and never the live
        /// ribbon.
        /// </summary>
        internal override void UpdateLabel() {
            if (Control != null)
                Text = Util.ReplaceNewLineWithSpace(Control.Text);
        }

        protected override bool OnDeleteElement() {
            if (Parent is CUIRibbonRowNode) {
                CUIRibbonRowNode rowNode = (Parent as CUIRibbonRowNode);
                if (rowNode.Row != null && Control != null) {
                    rowNode.Row.Items.Remove(Control);
                }
            }

            else if (Parent is CUIRibbonSplitButtonNode) {
                CUIRibbonSplitButtonNode splitButtonNode = (Parent as CUIRibbonSplitButtonNode);
                if (splitButtonNode.SplitButton != null && Control != null) {
                    splitButtonNode.SplitButton.Items.Remove(Control);
                }
            }
            else if (Parent is CUIWSQuickAccessToolbarNode) {
                // Returning false, where every other path returns true, reports that a default
                // toolbar item was not deleted.
                if (QuickAccessToolbarService.IsDefaultItem(Control.Id)) {
                    return false;
                }
                
                QuickAccessToolbar qatToolbar = (Parent as CUIWSQuickAccessToolbarNode).GetQATToolbar();
                if (qatToolbar != null && Control != null) {
                    qatToolbar.RibbonItems.Remove(Control);
                    qatToolbar.SetIsModified();
                    qatToolbar.FireModifiedEvent();
                }
            }
            else if (Parent is CUIQATToolbarNode) {
                QuickAccessToolbar qatToolbar = (Parent as CUIQATToolbarNode).QATToolbar;
                if (qatToolbar != null && Control != null) {

                    qatToolbar.RibbonItems.Remove(Control);
                    qatToolbar.SetIsModified();
                    qatToolbar.FireModifiedEvent();
                }
            }
            return true;
        }

        /// <summary>
        /// These node types may be dropped as siblings beside a control; unlike the command button
        /// list, this one also admits toggle buttons and data-bound drop-downs.
        /// </summary>
        new public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { 
            new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonRowPanelNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonToggleButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonDataBoundDropDownNode), AllowedDropType.Sibling)
        };
        
    }
} // Autodesk.AutoCAD.Customization
