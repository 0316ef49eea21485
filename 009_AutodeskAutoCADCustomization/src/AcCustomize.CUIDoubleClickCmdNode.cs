/*
 * Leaf tree node for the single command of a double-click action, holding that command as its Tag
 * and labeling itself with the name of the macro it refers to. Cloning, command-list drops and
 * reordering are passed on through the parentHandle helpers, while deleting only clears the
 * command reference on the parent action and leaves the action in place. Its context menu can also
 * create a new, empty action at the end of the double-click actions collection.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Diagnostics;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIDoubleClickCmdNode : CUIItemTreeNode
    {
        #region Constructors

        public CUIDoubleClickCmdNode(DoubleClickCmd doubleclickCmd, CustomizationSection cuiFile)
            :
            base(cuiFile, doubleclickCmd, NodeTypes.DoubleClickCmd, TreeNodeImageIndex.Command, null, false)
        {
            UpdateLabel();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Hides the base Tag with a typed view: the getter returns null when the stored object is
        /// not a DoubleClickCmd, and the setter stores any command, including null.
        /// </summary>
        public new DoubleClickCmd Tag
        {
            get
            {
                return base.Tag as DoubleClickCmd;
            }
            set
            {
                base.Tag = value;
            }
        }

        #endregion Properties

        #region Methods

        internal override void UpdateLabel()
        {
            DoubleClickCmd doubleclickCmd = Tag;
            Debug.Assert(doubleclickCmd != null);

            // With no command, or a command without a MacroID, the label is left as it was.
            if (doubleclickCmd != null && doubleclickCmd.MacroID != null)
            {
                // The macro is looked up by ID in this node's CUI file; when it is not found
                // there, or carries no macro data, the label shows the localized "TV_None" text.
                MenuMacro macro = mCUIFile.getMenuMacro(doubleclickCmd.MacroID);
                if (macro != null && macro.macro != null)
                {
                    Text = Util.ReplaceNewLineWithSpace(macro.macro.Name);
                }
                else
                {
                    Text = LocalResources.GetString("TV_None");
                }
            }
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
            // a doubleclick action holds only a single macro, and a command-list can only contain a single macro.
            // so if the list contains more than one macro, we don't allow dropping the command-list
            if (cmdList != null && cmdList.Count > 1)
            {
                effect = DragDropEffects.None;
                return;
            }
            base.OnCommandListDragOver(cmdList, ref effect);
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            return parentHandleCommandListDrop(cle, insertionNode, noMode, macroAction);
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        protected override bool OnDeleteElement()
        {
            // The command belongs to the parent action, so deleting sets the action's command to
            // null instead of removing anything from a collection; false means there was no
            // command to delete.
            DoubleClickAction doubleclickAction = Parent.Tag as DoubleClickAction;
            if (doubleclickAction != null && doubleclickAction.DoubleClickCmd != null)
            {
                doubleclickAction.DoubleClickCmd = null;
                return true;
            }
            return false;
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_DoubleClickAction", new System.EventHandler(cm_NewDoubleClickAction_Click));
            // No rename handler is passed; the label is derived from the macro's name in
            // UpdateLabel.
            addContextMenuRenameDelete(cm, null, new System.EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
        }

        internal override void cm_Paste_Click(object sender, System.EventArgs e)
        {
            DoPaste(sender, e, true);
        }

        // context menu command --new double-click action
        private void cm_NewDoubleClickAction_Click(object sender, System.EventArgs e)
        {
            // Creates an empty action at the end of the collection node, not under this command's
            // action, and starts editing its name.
            CUIDoubleClickActionNode newDoubleClickActionNode = createNewDoubleClickAction();
            newDoubleClickActionNode.EnsureVisible();
            startLabelEdit(newDoubleClickActionNode);
        }

        // method to create new double-click action
        private CUIDoubleClickActionNode createNewDoubleClickAction()
        {
            CUITreeNode nd = GetDoubleClickActionsNode();
            nd.exitLazyLoadMode();

            CustomizationSection cs = CUIFile;
            MenuGroup mg = cs.MenuGroup;

            CUIDoubleClickActionNode nc = new CUIDoubleClickActionNode(new DoubleClickAction(cs.MenuGroup), cs);

            TreeNodeCollection nodes = nd.Nodes;
            int n = nodes.Count;
            // An empty collection node passes null as the anchor; otherwise the new node follows
            // the last child.
            insertAfterNode(nodes, nc, n > 0 ? nodes[n - 1] : null);

            return nc;
        }

        #endregion Methods

        #region Drag and Drop

        /// <summary>
        /// Only other command nodes may be dropped here, and only beside this node.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]{
                                                                            new DropPlayloadType(typeof(CUIDoubleClickCmdNode), AllowedDropType.Sibling)
                                                                            };

        #endregion Drag and Drop
    }
}
