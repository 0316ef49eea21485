/*
 * Container tree node that serves both the Quick Properties and the Rollover Tooltips branches,
 * choosing its icon, object-type source and context menu from the node type given at construction.
 * It has no Tag object. The object-type tree it exposes is built from the menu group on first read
 * and reused afterward, and building it also updates the main form's object-type view.
 */
using Autodesk.AutoCAD.Interop;
using Autodesk.Internal;
using System.Windows.Forms;
using AcUi = Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIQuickPropertyNode : CUIContainerTreeNode
    {
        #region Object var.

        /// <summary>
        /// Built once by ObjectTypes; the flag below, not a null check, marks it as created.
        /// </summary>
        private ObjectTypeCollectionTree _OTCollectionTree;
        private bool _objectTypeListHasBeenCreated = false;
        #endregion Object var.

        #region Constructors

        public CUIQuickPropertyNode(CustomizationSection cuiFile, NodeTypes nodeType, string nodeResourceID)
            :
            base(cuiFile, null, nodeType,
                 (nodeType == NodeTypes.QuickProperty)
                 ? TreeNodeImageIndex.QuickPropertyTreeNode
                 : TreeNodeImageIndex.RolloverTooltipTreeNode,
                nodeResourceID, true)
        {
        }

        #endregion Constructors

        #region Properties

        public ObjectTypeCollectionTree ObjectTypes
        {
            get
            {
                // The flag is set before loading, so a node type other than the two handled, or a
                // menu group with no object types, yields an empty tree that is never rebuilt.
                if (!_objectTypeListHasBeenCreated)
                {
                    _objectTypeListHasBeenCreated = true;
                    _OTCollectionTree = new ObjectTypeCollectionTree();

                    ObjectTypeCollection tmpOTC = null;

                    if (NodeType == NodeTypes.RolloverTooltip)
                    {
                        tmpOTC = ((ElementBase)this.CUIFile).CustomizationSection.MenuGroup.RolloverTooltipObjectTypes;
                    }
                    else if (NodeType == NodeTypes.QuickProperty)
                    {
                        tmpOTC = ((ElementBase)this.CUIFile).CustomizationSection.MenuGroup.QuickPropertiesObjectTypes;
                    }


                    if (tmpOTC != null)
                    {
                        _OTCollectionTree.AddObjectTypesParsedFromCUIFile(
                           tmpOTC);

                        CustomizeUtils cu = new CustomizeUtils();
                        // The menu group's collection is sorted by display name after the tree was
                        // filled from it, and then the main form's object-type view is updated.
                        cu.SortByDisplayName(tmpOTC);
                        MainForm.mainTab.UpdateObjectTypesView();
                    }
                }

                return _OTCollectionTree;
            }
        }

        #endregion Properties

        #region Methods

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            switch (NodeType)
            {
                case NodeTypes.RolloverTooltip:
                    // Restore Default is enabled only when the document can be reset; node types
                    // other than these two get no menu items.
                    addMenuItemEx(cm, LocalResources.GetString("CM_QPRestoreDefault"), new System.EventHandler(cm_RollOverRestoreDefault_Click), CUIFileDoc.CanBeReset);
                    addEditMenuItem(cm, "CM_QPSyncQuickProps", new System.EventHandler(cm_QPSyncQuickProps_Click));
                    break;
                case NodeTypes.QuickProperty:
                    addMenuItemEx(cm, LocalResources.GetString("CM_QPRestoreDefault"), new System.EventHandler(cm_QPRestoreDefault_Click), CUIFileDoc.CanBeReset);
                    addEditMenuItem(cm, "CM_QPSyncRollover", new System.EventHandler(cm_QPSyncQuickProps_Click));
                    break;
                default:
                    break;
            }
        }

        #endregion Methods

    }
}
