/*
 * Shows one panel reference inside a ribbon tab, with the RibbonPanelSourceReference kept in Tag.
 * The label comes from the panel source that the reference points to. That source is looked up
 * first in this CUI's own ribbon root and then in the other loaded customization sections. A drop
 * reorders this node only when it lands on a node of the same type. Deleting the node removes only
 * the reference from the parent tab's item list.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRibbonPanelSourceReferenceNode : CUIRibbonItemTreeNode
    {
        public CUIRibbonPanelSourceReferenceNode(RibbonPanelSourceReference panelRef, CustomizationSection cuiFile)
             :
            base(cuiFile, panelRef, NodeTypes.RibbonPanel, TreeNodeImageIndex.RibbonPanel, null, false)
        {
            UpdateLabel();
        }

        internal RibbonPanelSourceReference PanelSourceReference
        {
            get
            {
                return Tag as RibbonPanelSourceReference;
            }
        }

        internal override void UpdateLabel()
        {
            if (PanelSourceReference == null)
                return;

            // The lookup starts in this node's own menu group. It matches by PanelId.
            RibbonPanelSource panel = CUIFile.MenuGroup.RibbonRoot.FindPanel(PanelSourceReference.PanelId);
            if( panel == null )
            {
                // Search other loaded menugroups
                var cuis = MainForm.GetCustomizationSections();
                foreach(var cui in cuis)
                {
                    // The assignment sits inside the condition, so the loop stops at the first
                    // section that resolves the id.
                    if( (panel = RibbonRoot.FindPanelSource(cuis, cui.MenuGroupName, PanelSourceReference.PanelId)) != null )
                        break;
                }
            }
                
            // If no section resolves the panel, Text is left as it was.
            if( panel != null)
            { 
                // Name is used first, and Text only when Name is empty. Newlines become spaces so
                // a multi-line title fits on one tree row.
                Text = Util.ReplaceNewLineWithSpace(string.IsNullOrEmpty(panel.Name) ? panel.Text : panel.Name);
            }
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // The exact type comparison limits this to other panel-reference nodes. Any other drop
            // target returns null here.
            if (insertionNode.GetType() == GetType())
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }
            return null;
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewTab", cm_NewTab_Click);

            addContextMenuRenameDelete(cm, null, cm_Remove_Click, true);
        }

        private void cm_NewTab_Click(object sender, EventArgs e)
        {
            // The code goes up two levels. This relies on the node sitting under a tab node, which
            // in turn sits under the root tabs node.
            CUIRootRibbonTabsNode cuiRootRibbonTabsNode = Parent.Parent as CUIRootRibbonTabsNode;
            cuiRootRibbonTabsNode.CreateNewRibbonTab();
        }
        protected override void cm_Remove_Click(object sender, EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        /// <summary>
        /// Panel sources and panel references may both be dropped next to this node as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonPanelSourceNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonPanelSourceReferenceNode), AllowedDropType.Sibling),
        };

        protected override bool OnDeleteElement()
        {
            // Deleting outside a CUIRibbonTabSourceNode makes no change to the data and returns
            // false.
            CUIRibbonTabSourceNode tabNode = Parent as CUIRibbonTabSourceNode;
            if (tabNode == null)
                return false;

            // Only the reference leaves the tab's Items. The panel source it names is not touched
            // here.
            tabNode.TabSource.Items.Remove(PanelSourceReference);

            return true;
        }
    }
}
