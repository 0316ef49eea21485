/*
 * Represents a RibbonPanelBreak as a tree node labelled with the TV_PanelSeparator resource.
 * Reordering is handed to the parent, and the context menu offers only the new-panel and new-row
 * entries.
 */
using System;
using Autodesk.AutoCAD.Customization;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{

    internal class CUIRibbonPanelSlideoutSeparatorNode : CUIRibbonContainerTreeNode
    {
        /// <summary>
        /// Only rows may be dropped here, and only as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
        {
            new DropPlayloadType (typeof (CUIRibbonRowNode), AllowedDropType.Sibling)
        };
        public CUIRibbonPanelSlideoutSeparatorNode(RibbonPanelBreak rowBreak, CustomizationSection cuiFile)
          : base (cuiFile, rowBreak, NodeTypes.PanelSeparator, TreeNodeImageIndex.NoIcon, null, false)
        {
            this.Text = LocalResources.GetString("TV_PanelSeparator");
        }
        internal RibbonPanelBreak PanelBreak
        {
            get
            {
                return Tag as RibbonPanelBreak;
            }
        }
        /// <summary>
        /// Returns false every time, whereas the other nodes in these files return true after
        /// removing their element.
        /// </summary>
        protected override bool OnDeleteElement()
        {
            return false;
        }
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }
        protected override void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(this.cm_NewRibbonPanel_Click));
            addEditMenuItem(cm, "CM_NewRow", new EventHandler(this.cm_NewRibbonRow_Click));
        }
    }
}
