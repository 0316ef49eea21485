/*
 * Tree node for one double-click action in the customization editor, holding the action object as
 * its Tag and showing at most one child node for the action's command. Renames, command-list drops
 * and deletes write straight through to that model object, while cloning and reordering go through
 * the parentHandle helpers. Deleting an action removes it from the parent's collection and asks
 * the parent node to recompute the duplicate-name icons of the remaining siblings, because
 * removing one action can change which names still clash.
 */
using Autodesk.AutoCAD.Interop;
using System.Diagnostics;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIDoubleClickActionNode : CUIContainerTreeNode
    {
        public CUIDoubleClickActionNode(DoubleClickAction doubleclickAction, CustomizationSection cuiFile)
            : base(cuiFile, doubleclickAction, NodeTypes.DoubleClickAction,
                  TreeNodeImageIndex.DoubleClickAction, "TV_DoubleClickAction", true)
        {
            // The label is set here from the action's name, with newlines replaced by spaces so a
            // multi-line name fits on one tree line.
            UpdateLabel();
        }

        #region Properties

        internal DoubleClickAction DoubleClickAction
        {
            // Returns null when the Tag holds anything other than a DoubleClickAction, which is
            // why the callers below check for null.
            get { return this.Tag as DoubleClickAction; }
        }

        #endregion Properties

        #region Methods


        internal override void UpdateLabel()
        {
            DoubleClickAction doubleclickAction = DoubleClickAction;
            Debug.Assert(doubleclickAction != null);

            if (doubleclickAction != null)
            {
                Text = Util.ReplaceNewLineWithSpace(doubleclickAction.Name);
            }
        }

        /// <summary>
        /// Writes the edited label back to the model; Debug.Assert is compiled only in debug
        /// builds, so in release a null action makes the rename a silent no-op.
        /// </summary>
        protected override void setNewName(string name)
        {
            DoubleClickAction doubleclickAction = DoubleClickAction;
            Debug.Assert(doubleclickAction != null);

            if (doubleclickAction != null)
            {
                doubleclickAction.Name = name;
            }
        }

        internal override void PopulateChildNodes()
        {
            // At most one child is built because an action holds a single command; an action
            // without a command gets no children.
            if (DoubleClickAction != null && DoubleClickAction.DoubleClickCmd != null)
            {
                CUIDoubleClickCmdNode node = new CUIDoubleClickCmdNode(DoubleClickAction.DoubleClickCmd, mCUIFile);
                this.Nodes.Add(node);
            }
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
            // a doubleclick action contains only a single command, and a command-list may only contain a single command.
            // so if the list contains more than one command, we don't allow dropping the command-list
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
            if (cle.Source == CommandList.kControl)
            {
                // control source is only expected when creating a new doubleclick action
                return null;
            }

            // The macro is obtained through cloneMenuMacro for this CUI file; if that yields null
            // the drop is ignored and neither the model nor the tree changes.
            MenuMacro clonedMenuMacro = CUITreeNode.cloneMenuMacro(mCUIFile, cle.MenuMacro);
            if (clonedMenuMacro == null)
            {
                return null;
            }

            if (DoubleClickAction == null)
            {
                return null;
            }

            // ignore dragdrop if we're dropping on item with same content
            DoubleClickCmd currentDoubleClickCmd = DoubleClickAction.DoubleClickCmd;
            // For example, dropping the macro the action already runs matches on ElementID and
            // returns null, so the tree and the model stay untouched.
            if (currentDoubleClickCmd != null &&
               (currentDoubleClickCmd as CustomizationReference).MenuMacroReference.ElementID.Equals(clonedMenuMacro.ElementID))
            {
                return null;
            }

            DoubleClickCmd newDoubleClickCmd = new DoubleClickCmd(DoubleClickAction, clonedMenuMacro);
            // The model is updated before the tree is rebuilt, so the child shown below is always
            // the command the action now holds.
            DoubleClickAction.DoubleClickCmd = newDoubleClickCmd;

            // Clearing all children is enough to drop the old command node, because this node has
            // at most one child.
            this.Nodes.Clear();

            TreeNode tn = new CUIDoubleClickCmdNode(newDoubleClickCmd, mCUIFile);
            this.Nodes.Insert(0, tn);
            return tn;
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        protected override bool OnDeleteElement()
        {
            // GetTag is a live accessor to the parents - may return null between re-starts...
            DoubleClickCollection doubleclicks = Parent.Tag as DoubleClickCollection;
            // Contains is checked first so that an action already gone from the collection returns
            // false instead of removing anything.
            if (doubleclicks != null && doubleclicks.Contains(Tag as DoubleClickAction))
            {
                doubleclicks.Remove(Tag as DoubleClickAction);
                // Removing one action can leave a previously clashing DXF name unique, so the
                // siblings' duplicate icons are recomputed from the menu group.
                CUIDoubleClickActionsNode cdafn = Parent as CUIDoubleClickActionsNode;
                if (cdafn != null)
                    cdafn.RefreshChildNodeIcons(CUIFile.MenuGroup);
                return true;
            }
            return false;
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_DoubleClickAction", new System.EventHandler(cm_NewDoubleClickAction_Click));
            addContextMenuRenameDelete(cm, new System.EventHandler(cm_Rename_Click), new System.EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
        }

        internal override void cm_Paste_Click(object sender, System.EventArgs e)
        {
            DoPaste(sender, e, true);
        }

        // context menu command --new double-click action
        private void cm_NewDoubleClickAction_Click(object sender, System.EventArgs e)
        {
            // The new action is added under the double-click actions collection node, not next to
            // this node, then scrolled into view and put into label editing so the user names it
            // at once.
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
            // With no existing children the anchor passed is null; otherwise the new node is
            // inserted after the last child.
            insertAfterNode(nodes, nc, n > 0 ? nodes[n - 1] : null);

            return nc;
        }

        // Called when the duplicate state of the action's dxf name is refreshed
        internal void UpdateNodeIcon(bool bIsDuplicate)
        {
            // An action whose DXF name is not a duplicate gets the DoubleClickActionDuplicate
            // index and a clashing one gets DoubleClickActionDuplicateError.
            int imageIndex = (int)TreeNodeImageIndex.DoubleClickActionDuplicate;
            if (bIsDuplicate)
                imageIndex = (int)TreeNodeImageIndex.DoubleClickActionDuplicateError;
            // Both the normal and the selected image are assigned only when one of them differs,
            // so repeated refreshes of an unchanged state do not reassign them.
            if (this.ImageIndex != imageIndex || this.SelectedImageIndex != imageIndex)
            {
                this.ImageIndex = this.SelectedImageIndex = imageIndex;
            }
        }

        #endregion Methods

        #region Drag and Drop

        /// <summary>
        /// Drag rules: another action node may be dropped beside this one as a sibling, and a
        /// command node may be dropped onto it as a child.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]{
                                                                            new DropPlayloadType(typeof(CUIDoubleClickActionNode), AllowedDropType.Sibling),
                                                                            new DropPlayloadType(typeof(CUIDoubleClickCmdNode), AllowedDropType.Child)
                                                                            };

        #endregion Drag and Drop
    }
}
