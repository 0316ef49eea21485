/*
 * Shows a RibbonTabSource held in Tag, labelled by its Name, or by its Text when Name is empty.
 * Other tab nodes and tab source nodes can be dropped beside it as siblings, and such a drop is
 * handled by the parent. Deleting the node removes the tab's ElementID from the parent tab
 * selector when the parent is a CUIRibbonTabSelectorNode.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRibbonTabNode : CUIRibbonContainerTreeNode
    {
        public CUIRibbonTabNode(RibbonTabSource tabSource, CustomizationSection cuiFile)
             :
            base(cuiFile, tabSource, NodeTypes.RibbonTab, TreeNodeImageIndex.RibbonTab, null, true)
        {
            UpdateLabel();
        }
        internal override void UpdateLabel()
        {
            if (TabSource == null)
                return;

            // Newlines in the name are turned into spaces so the label stays on one line.
            Text = Util.ReplaceNewLineWithSpace(string.IsNullOrEmpty(TabSource.Name) ? TabSource.Text : TabSource.Name);
        }

        internal RibbonTabSource TabSource
        {
            get
            {
                return Tag as RibbonTabSource;
            }
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            // No rename handler is passed, so this menu offers only removal among its rename and
            // delete entries.
            addContextMenuRenameDelete(cm, null, cm_Remove_Click, true);
        }

        /// <summary>
        /// Tab nodes and tab source nodes are accepted only as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonTabNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Sibling),
        };
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // Only a drop onto a node of the same type is passed to the parent. Every other target
            // returns null.
            if (insertionNode.GetType() == GetType())
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }
            return null;
        }

        protected override void cm_Remove_Click(object sender, EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        protected override bool OnDeleteElement()
        {
            // We need to remove the tab and all the tab references to it.
            CUIRibbonTabSelectorNode tabSelector = Parent as CUIRibbonTabSelectorNode;
            // With any other parent, or with no TabSource, nothing is removed, but the method
            // still returns true.
            if (tabSelector != null && TabSource != null)
                tabSelector.TabSelector.Remove(TabSource.ElementID);

            return true;
        }


    }
}
