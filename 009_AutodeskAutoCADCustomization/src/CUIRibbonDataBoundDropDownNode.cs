/*
 * Tree-view node for a RibbonDataBoundDropDown kept in Tag. It labels itself from the element's
 * own Text or, when that is empty, from the Name or Text of the live ribbon item found by Id,
 * which is then saved to the element's Text. Deletion detaches the drop-down from the fold panel,
 * row, split button or quick access toolbar that the parent node represents. It refuses only for
 * default items on a workspace toolbar.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.AutoCAD.ApplicationServices;


namespace Autodesk.AutoCAD.Customization {
    class CUIRibbonDataBoundDropDownNode : CUIRibbonItemNode {
        public CUIRibbonDataBoundDropDownNode(RibbonDataBoundDropDown dataBoundDropDown, CustomizationSection cuiFile)
            : base(cuiFile, dataBoundDropDown, NodeTypes.RibbonItem, TreeNodeImageIndex.RibbonControl) {
                // There is no second lookup among quick access toolbar controls here, so a
                // drop-down found only there gets no label from the constructor.
                Autodesk.Windows.RibbonItem rc = RibbonContent.GetRibbonControl(dataBoundDropDown.Id,false);
                if (!string.IsNullOrEmpty(dataBoundDropDown.Text)) {
                    Text = dataBoundDropDown.Text;
                }
                else {
                    if (rc != null) {
                        if (string.IsNullOrEmpty(rc.Name)) {
                            Text = rc.Text;
                        }
                        else { 
                            Text = rc.Name;
                        }
                        // The label is saved on the element so that UpdateLabel, which reads only
                        // the element's Text, keeps showing it.
                        dataBoundDropDown.Text = Text;
                    }
                }        
        }

        internal RibbonDataBoundDropDown DataBoundDropDown {
            get { return Tag as RibbonDataBoundDropDown; }
        }

        internal override void UpdateLabel() {
            // Newlines in the stored text become spaces for the one-line tree label.
            if (DataBoundDropDown != null)
                Text = Util.ReplaceNewLineWithSpace(DataBoundDropDown.Text);
        }

        protected override bool OnDeleteElement() {
            // Fold panel is the first test in this else-if chain. Each branch skips removal when
            // the container or the drop-down is null, and the method still returns true.
            if (Parent is CUIRibbonFoldPanelNode) {
                CUIRibbonFoldPanelNode fpNode = (Parent as CUIRibbonFoldPanelNode);
                if (fpNode.FoldPanel != null && DataBoundDropDown != null) {
                    fpNode.FoldPanel.Items.Remove(DataBoundDropDown);
                }
            }
            else if (Parent is CUIRibbonRowNode) {
                CUIRibbonRowNode rowNode = (Parent as CUIRibbonRowNode);
                if (rowNode.Row != null && DataBoundDropDown != null) {
                    rowNode.Row.Items.Remove(DataBoundDropDown);
                }
            }

            else if (Parent is CUIRibbonSplitButtonNode) {
                CUIRibbonSplitButtonNode splitButtonNode = (Parent as CUIRibbonSplitButtonNode);
                if (splitButtonNode.SplitButton != null && DataBoundDropDown != null) {
                    splitButtonNode.SplitButton.Items.Remove(DataBoundDropDown);
                }
            }
            else if (Parent is CUIWSQuickAccessToolbarNode) {
                // Default items on a workspace toolbar are kept; false tells the caller the delete
                // did not happen.
                if (QuickAccessToolbarService.IsDefaultItem(DataBoundDropDown.Id)) {
                    return false;
                }
                
                QuickAccessToolbar qatToolbar = (Parent as CUIWSQuickAccessToolbarNode).GetQATToolbar();
                if (qatToolbar != null && DataBoundDropDown != null) {
                    // After removal the toolbar is flagged as modified and its modified event is
                    // raised, as in the branch for the other toolbar node type.
                    qatToolbar.RibbonItems.Remove(DataBoundDropDown);
                    qatToolbar.SetIsModified();
                    qatToolbar.FireModifiedEvent();
                }
            }
            else if (Parent is CUIQATToolbarNode) {
                QuickAccessToolbar qatToolbar = (Parent as CUIQATToolbarNode).QATToolbar;
                if (qatToolbar != null && DataBoundDropDown != null) {

                    qatToolbar.RibbonItems.Remove(DataBoundDropDown);
                    qatToolbar.SetIsModified();
                    qatToolbar.FireModifiedEvent();
                }
            }
            return true;
        }

        
    }
} // Autodesk.AutoCAD.Customization
