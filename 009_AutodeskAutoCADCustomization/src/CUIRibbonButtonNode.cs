/*
 * Tree-view node that wraps a RibbonButton kept in the node's Tag. It labels itself from the
 * button's text and, when deleted, detaches the button from whichever container its parent node
 * represents. The constructor calls UpdateLabel after the base has stored the button, so the label
 * is set at creation. Deletion returns true in every case, even when the parent has no handled
 * type or a container is null.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization {
    class CUIRibbonButtonNode : CUIRibbonItemNode {  
        public CUIRibbonButtonNode(RibbonButton ribbonButton, CustomizationSection cuiFile)
            : base(cuiFile, ribbonButton, NodeTypes.RibbonItem, TreeNodeImageIndex.Command) {
            UpdateLabel();
        }

        internal RibbonButton Button {
            // Tag is cast with as, so this yields null when the tag holds another type; both
            // methods below check for that.
            get { return Tag as RibbonButton; }
        }

        internal override void UpdateLabel() {
            // Line breaks in the button text become spaces so the tree label stays on one line.
            if (Button != null)
                Text = Util.ReplaceNewLineWithSpace(Button.Text);
        }

        protected override bool OnDeleteElement() {
            // This fold-panel test is a separate if, not part of the chain below, so it runs
            // before the row, split-button and toolbar tests. Since Parent has only one type, at
            // most one removal happens.
            if (Parent is CUIRibbonFoldPanelNode) {
                CUIRibbonFoldPanelNode fpNode = (Parent as CUIRibbonFoldPanelNode);
                if (fpNode.FoldPanel != null && Button != null) {
                    fpNode.FoldPanel.Items.Remove(Button);
                }
            }

            if (Parent is CUIRibbonRowNode) {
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
