/*
 * Shows one panel reference inside a workspace's ribbon tab, with the WSRibbonPanelSourceReference
 * kept in Tag. The panel's display name is supplied by the caller, not looked up here. The label
 * uses a localized unresolved text when the name is empty. It adds a menu-group suffix when the
 * reference points outside this node's own menu group. Deleting the node leaves the data
 * unchanged, and a context menu appears only in override mode.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIWSRibbonPanelNode : CUIRibbonItemTreeNode
    {
        public CUIWSRibbonPanelNode(WSRibbonPanelSourceReference wsPanelSourceRef, CustomizationSection cuiFile, string sPanelName)
             :
            base(cuiFile, wsPanelSourceRef, NodeTypes.RibbonPanel, TreeNodeImageIndex.RibbonPanel, null, false)
        {
            // The name is stored before UpdateLabel runs, because the label is built from it.
            msPanelName = sPanelName;
            UpdateLabel();
        }

        internal WSRibbonPanelSourceReference WorkspacePanelSourceReference
        {
            get
            {
                return Tag as WSRibbonPanelSourceReference;
            }
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            if (insertionNode.GetType() == GetType())
            {
                // The parent reorders only when the drop lands on another node of this type. Any
                // other target returns null.
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }
            return null;
        }

        string msPanelName;
        internal override void UpdateLabel()
        {
            string panelLabel = Util.ReplaceNewLineWithSpace(msPanelName);
            if (string.IsNullOrEmpty(panelLabel))
                panelLabel = LocalAPIResources.GetString("WS_TREE_Unresolved_Node_1");

            // The menu group is taken from the reference's PanelId.
            string refMenuGroup = RibbonUtil.ExtractMenuGroupName(WorkspacePanelSourceReference.PanelId);
            // The comparison ignores case. The suffix is added only when the reference names a
            // menu group different from this CUI's own.
            if (!string.IsNullOrEmpty(refMenuGroup) && string.Compare(WorkspacePanelSourceReference.CustomizationSection.MenuGroup.Name, refMenuGroup, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                panelLabel = string.Format(LocalResources.GetString("TV_MenuGroup_Suffix"), panelLabel, refMenuGroup);
            }

            Text = panelLabel; 
        }

        /// <summary>
        /// Only other workspace panel nodes can be dropped here, as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIWSRibbonPanelNode), AllowedDropType.Sibling),
        };

        protected override bool OnDeleteElement()
        {
            // Returns true without editing any collection.
            return true;
        }

        public override void OnShowContextMenu(Point loc)
        {
            // When override mode is off, no menu is shown. When it is on, the only entry leaves
            // populate-workspace mode.
            if (MSTreeView.OverrideContextMenu)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                addMenuItem(cm, "CM_ExitPopulateWorkspace", this.cm_ExitWorkspaceMode);
                cm.Show(this.TreeView, loc);
            }
        }
    }
}
