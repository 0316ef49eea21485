/*
 * Builds the legacy branch of the customization tree, which groups tablet menus, digitizer
 * buttons, screen menus and image tile menus under one container node. The constructor turns lazy
 * loading on, so the first populate adds only a placeholder. A later populate builds each
 * sub-container from the section's menu group and populates it in turn. Clone requests are routed
 * to the child container that matches the source node's type.
 */
using System;
using Autodesk.AutoCAD.CAL;
using System.Windows.Forms;
using Autodesk.AutoCAD.Customization;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUILegacyNode : CUIContainerTreeNode
    {
        public CUILegacyNode(CustomizationSection cuiFile) :
                base(cuiFile, null, NodeTypes.Legacy, TreeNodeImageIndex.Legacy, "TV_Legacy", true)
        {
             // While this flag is set, PopulateChildNodes adds only a lazy placeholder instead of
             // the real sub-containers.
             mLazyLoad = true;
       }

        #region CLONE
        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // The existing child container is found by its localized label. When none is found, a
            // new container over the same collection is built just to handle the clone, and it is
            // not added to Nodes.
            CUITreeNode cn = null;
            if (sourceNode is CUITabletMenuNode)
            {
                cn = MSTreeView.FindTreeNode(LocalResources.GetString("TV_TabletMenus"), Nodes) as CUITreeNode;
                if (cn == null)
                    cn = new CUITabletMenusNode(mCUIFile.MenuGroup.TabletMenus, mCUIFile);
            }
            else if (sourceNode is CUIScreenMenuNode)
            {
                cn = MSTreeView.FindTreeNode(LocalResources.GetString("TV_ScreenMenus"), Nodes) as CUITreeNode;
                if (cn == null)
                    cn = new CUIScreenMenusNode(mCUIFile.MenuGroup.ScreenMenus, mCUIFile);
            }
            else if (sourceNode is CUIImageMenuNode)
            {
                cn = MSTreeView.FindTreeNode(LocalResources.GetString("TV_ImageTileMenus"), Nodes) as CUITreeNode;
                if (cn == null)
                    cn = new CUIImageMenusNode(mCUIFile.MenuGroup.ImageMenus, mCUIFile);
            }

            // Sources other than tablet, screen or image menu nodes leave cn null, so the clone
            // returns null.
            if (cn != null)
                return cn.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
            return null;
        }
        #endregion

        internal override void PopulateChildNodes()
        {
            if (this.mLazyLoad)
            {
                createLazyNode();
                return;
            }
            
            TabletMenuCollection menus = mCUIFile.MenuGroup.TabletMenus;
            if (menus != null)
            {
                CUITabletMenusNode n = new CUITabletMenusNode(menus, mCUIFile);
                Nodes.Add(n);
                n.PopulateChildNodes();
            }
            
            ButtonGroupCollection tablets = mCUIFile.MenuGroup.DigitizerButtons;
            if (tablets != null)
            {
                CUITabletButtonsNode n = new CUITabletButtonsNode(tablets, mCUIFile);
                Nodes.Add(n);
                n.PopulateChildNodes();
            }
            
            // Screen menus are listed when there is no current host application services object or
            // the product is not an OEM build, and then only if the SCREENMENU command is defined.
            if (Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.Current == null ||
                     Autodesk.AutoCAD.Internal.Utils.IsOEM() == false)
            {
                if (Autodesk.AutoCAD.Internal.Utils.IsCommandDefined("SCREENMENU"))
                {
                    CUIScreenMenusNode sm = new CUIScreenMenusNode(mCUIFile.MenuGroup.ScreenMenus, mCUIFile);
                    Nodes.Add(sm);
                    sm.PopulateChildNodes();
                }
            }
            ImageMenuCollection images = mCUIFile.MenuGroup.ImageMenus;
            if (images != null)
            {
                CUIImageMenusNode im = new CUIImageMenusNode(images, mCUIFile);
                Nodes.Add(im);
                im.PopulateChildNodes();
            }
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            this.addContextMenuDuplicateCopyPaste(cm);
        }
        /// <summary>
        /// The list is empty, so no payload types are declared as droppable on this node.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] {};
    }
}
