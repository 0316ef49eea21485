/*
 * Tree-view node for a RibbonToggleButton kept in Tag. The constructor sets a one-line label from
 * the button's Text, and deleting the node removes the button from the fold panel, row, split
 * button or quick access toolbar its parent node represents. Deletion returns true in all cases.
 * The toolbar branch removes the item without marking the toolbar modified or firing its modified
 * event.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization {
    class CUIRibbonToggleButtonNode : CUIRibbonItemNode {
        public CUIRibbonToggleButtonNode(RibbonToggleButton ribbonToggleButton, CustomizationSection cuiFile)
            : base(cuiFile, ribbonToggleButton, NodeTypes.RibbonItem, TreeNodeImageIndex.Command) {
            UpdateLabel();
        }

        internal RibbonToggleButton Button {
            // Gives null when Tag is not a toggle button; both methods below check for this.
            get { return Tag as RibbonToggleButton; }
        }

        internal override void UpdateLabel() {
            if (Button != null)
                Text = Util.ReplaceNewLineWithSpace(Button.Text);
        }

        protected override bool OnDeleteElement() {
            
            // One else-if chain on the parent's type; a parent of any other type, or a null
            // container, leaves the model unchanged.
            if (Parent is CUIRibbonFoldPanelNode) {
                CUIRibbonFoldPanelNode fpNode = (Parent as CUIRibbonFoldPanelNode);
                if (fpNode.FoldPanel != null && Button != null) {
                    fpNode.FoldPanel.Items.Remove(Button);
                }
            }
            else if (Parent is CUIRibbonRowNode) {
                CUIRibbonRowNode rowNode = (Parent as CUIRibbonRowNode);
                if (rowNode.Row != null && Button != null) {
                    rowNode.Row.Items.Remove(Button);
                }
            }
            else if (Parent is CUIRibbonSplitButtonNode) {
                CUIRibbonSplitButtonNode splitButtonNode = (Parent as CUIRibbonSplitButtonNode);
                if (splitButtonNode.SplitButton != null && Button != null) {
                    splitButtonNode.SplitButton.Items.Remove(Button);
                }
            }
            else if (Parent is CUIQATToolbarNode) {
                CUIQATToolbarNode qatNode = (Parent as CUIQATToolbarNode);
                if (qatNode.QATToolbar != null && Button != null) {

                    qatNode.QATToolbar.RibbonItems.Remove(Button);
                }
            }
            return true;
        }
    }
} // Autodesk.AutoCAD.Customization
