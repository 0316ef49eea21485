/*
 * Root tree node for the menu group's collection of double-click actions, building one action node
 * per entry and keeping their icons in step with DXF-name clashes. Children are loaded lazily:
 * while the lazy flag is set only a placeholder child exists and the icon refresh does nothing.
 * The refresh maps each action to a child node by its collection index, so it relies on node order
 * matching collection order; population, reordering, deletes in action nodes and a static host
 * handler for DXF-name changes all call it. OnCloneNode turns drops of action and command nodes
 * into model changes.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Internal;
using System.Diagnostics;
using System.Windows.Forms;
using AcUi = Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIDoubleClickActionsNode : CUIContainerTreeNode
    {
        public CUIDoubleClickActionsNode(DoubleClickCollection doubleclickActions, CustomizationSection cuiFile)
            : base(cuiFile, doubleclickActions, NodeTypes.DoubleClickActions, TreeNodeImageIndex.DoubleClickActions, "TV_DoubleClickActions", true)
        {
            // Children are deferred: PopulateChildNodes only adds a placeholder while this flag is
            // set.
            mLazyLoad = true;
        }

        #region Properties

        public DoubleClickCollection DoubleClickActions
        {
            get { return this.Tag as DoubleClickCollection; }
        }

        #endregion Properties

        #region Methods

        internal override void PopulateChildNodes()
        {
            if (mLazyLoad)
            {
                // Returning here skips both building the real child nodes and the icon refresh at
                // the end.
                createLazyNode();
                return;
            }

            DoubleClickCollection DoubleClickActions = this.Tag as DoubleClickCollection;
            Debug.Assert(DoubleClickActions != null);

            if (DoubleClickActions != null)
            {
                foreach (DoubleClickAction doubleclickAction in DoubleClickActions)
                {
                    Debug.Assert(doubleclickAction != null);

                    CUIDoubleClickActionNode node = new CUIDoubleClickActionNode(doubleclickAction, mCUIFile);
                    this.Nodes.Add(node);
                    // Each action node builds its command child right away, so the whole subtree
                    // exists once the collection is loaded.
                    node.PopulateChildNodes();
                }
            }

            // Icons are refreshed only after every child is added, because the refresh does
            // nothing unless the child count equals the collection count.
            RefreshChildNodeIcons(CUIFile.MenuGroup);
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
            // a doubleclick action contains only a single command, and a command-list may only contain a single command.
            // so if the list contains more than one command, we don't allow dropping the command-list to doubleclick-actions
            if (cmdList != null && cmdList.Count > 1)
            {
                effect = DragDropEffects.None;
                return;
            }
            base.OnCommandListDragOver(cmdList, ref effect);
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // At most one of these casts succeeds; a source that is neither an action nor a
            // command node falls through and returns null.
            CUIDoubleClickActionNode doubleclickActionNode = sourceNode as CUIDoubleClickActionNode;
            CUIDoubleClickCmdNode doubleclickCmdNode = sourceNode as CUIDoubleClickCmdNode;

            if (doubleclickActionNode != null)
            {
                // The insertion anchor comes from the hovered action or command node, and the flag
                // tells getInsertionNodeTag whether the drop is beside the node rather than on it;
                // hovering anything else passes null as the anchor.
                object insertionNodeTag = (nodeOver is CUIDoubleClickActionNode || nodeOver is CUIDoubleClickCmdNode)
                    ? CUITreeNode.getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.On)
                    : null;

                // The clone is made in this file's menu group collection and returned to the
                // caller.
                return this.mCUIFile.MenuGroup.DoubleClickActions.Clone(doubleclickActionNode.Tag as DoubleClickAction, insertionNodeTag as DoubleClickAction);
            }
            else if (doubleclickCmdNode != null)
            {
                // A dropped command never adds a second command: dropping on an action replaces
                // that action's command, and dropping on a command replaces the command of its
                // parent action; in both cases null is returned because no new tree node is
                // placed.
                if ((nodeOver as CUIDoubleClickActionNode) != null)
                {
                    CUIDoubleClickActionNode doubleClickActionNode = (nodeOver as CUIDoubleClickActionNode);
                    Debug.Assert(doubleClickActionNode != null);

                    if (doubleClickActionNode != null)
                    {
                        doubleClickActionNode.DoubleClickAction.DoubleClickCmd = new DoubleClickCmd(doubleClickActionNode.DoubleClickAction, doubleclickCmdNode.Tag);
                        if (!doubleClickActionNode.IsExpanded)
                            doubleClickActionNode.Expand();
                    }
                }
                else if ((nodeOver as CUIDoubleClickCmdNode) != null)
                {
                    CUIDoubleClickCmdNode doubleClickCmdNode = (nodeOver as CUIDoubleClickCmdNode);
                    Debug.Assert(doubleClickCmdNode != null);

                    if (doubleClickCmdNode != null)
                    {
                        CUIDoubleClickActionNode doubleClickActionNode = (doubleClickCmdNode.Parent as CUIDoubleClickActionNode);
                        Debug.Assert(doubleClickActionNode != null);

                        if (doubleClickActionNode != null)
                        {
                            DoubleClickAction doubleClickAction = doubleClickActionNode.DoubleClickAction;
                            Debug.Assert(doubleClickAction != null);

                            if (doubleClickAction != null)
                            {
                                doubleClickAction.DoubleClickCmd = new DoubleClickCmd(doubleClickActionNode.DoubleClickAction, doubleclickCmdNode.Tag);
                                if (!doubleClickActionNode.IsExpanded)
                                    doubleClickActionNode.Expand();
                            }
                        }
                    }
                }
                else
                {
                    // Dropping a command anywhere else wraps it in a new action of this menu
                    // group; the new node builds its command child, is expanded and is returned to
                    // the caller.
                    DoubleClickAction newDoubleClickAction = new DoubleClickAction(mCUIFile.MenuGroup);
                    newDoubleClickAction.DoubleClickCmd = new DoubleClickCmd(newDoubleClickAction, doubleclickCmdNode.Tag);

                    CUIDoubleClickActionNode newDoubleClickActionNode = new CUIDoubleClickActionNode(newDoubleClickAction, mCUIFile);
                    newDoubleClickActionNode.PopulateChildNodes();
                    newDoubleClickActionNode.Expand();

                    return newDoubleClickActionNode;
                }
            }
            return null;
        }
 
        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            bool isControlListDrop = cle.Source == CommandList.kControl;
            // Command-list drops onto the collection node itself add nothing to the model or the
            // tree.
            return null;
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            Debug.Assert(Tag != null);
            DoubleClickCollection DoubleClickActions = this.Tag as DoubleClickCollection;
            Debug.Assert(DoubleClickActions != null);
            // Icons are refreshed after reordering because the duplicate check maps each action to
            // a child node by collection index and must see the new order.
            TreeNodeCollection tnc = reOrderingNodes(DoubleClickActions, nodes, insertionNode, insertAfter);

            RefreshChildNodeIcons(CUIFile.MenuGroup);

            return tnc;
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addEditMenuItem(cm, "CM_DoubleClickAction", new System.EventHandler(cm_NewDoubleClickAction_Click));
            addContextMenuDuplicateCopyPaste(cm);
        }

        // context menu command --new double-click action
        private void cm_NewDoubleClickAction_Click(object sender, System.EventArgs e)
        {
            // The new action goes at the end of the collection node's children, is scrolled into
            // view and enters label editing.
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
            Debug.Assert(cs != null);

            MenuGroup mg = cs.MenuGroup;
            Debug.Assert(mg != null);

            CUIDoubleClickActionNode nc = new CUIDoubleClickActionNode(new DoubleClickAction(cs.MenuGroup), cs);

            TreeNodeCollection nodes = nd.Nodes;
            int n = nodes.Count;
            // An empty collection node passes null as the anchor; otherwise the new node follows
            // the last existing child.
            insertAfterNode(nodes, nc, n > 0 ? nodes[n - 1] : null);

            return nc;
        }

        #endregion Methods

        #region external event handlers 

        // Host event handler - delegate called when DXF name changes
        internal static void OnDxfNameChange(object sender, DoubleClickDxfNameChangedEventArgs eventArgs)
        {
            if (sender == null)
                return;

            // The root node is found by its localized label text in the main form's tree view and
            // refreshed for the menu group that owns the changed action; if no node with that
            // label exists, nothing is refreshed.
            MultiSelectTreeview treeview = MainForm.mainTab.TreeViewControl.TreeView;
            CUIDoubleClickActionsNode rootDoubleClickActionsNode = treeview.FindTreeNode(LocalResources.GetString("TV_DoubleClickActions")) as CUIDoubleClickActionsNode;
            // the refresh effort isn't big so don't queue it up like we do in other cases.
            if (rootDoubleClickActionsNode != null)
                rootDoubleClickActionsNode.RefreshChildNodeIcons(eventArgs.DoubleClickActionChanged.Parent);
        }

        // find children duplicates
        internal void RefreshChildNodeIcons(MenuGroup menuGroup)
        {
            // A null menu group or an empty collection leaves every icon as it is.
            if (menuGroup == null)
                return;

            DoubleClickCollection localActions = menuGroup.DoubleClickActions;
            if (localActions == null || localActions.Count == 0)
                return;

            // Node indexes are taken from collection indexes below. While lazy-loaded, or if the
            // counts differ, the nodes and actions do not line up, so nothing is
            // touched.
            if (mLazyLoad || localActions.Count != Nodes.Count)
                return;

            // fetch all the actions from the loaded UI
            System.Collections.Specialized.StringCollection dxfNamesSeen =
                new System.Collections.Specialized.StringCollection();
            // dcaList receives every action from the files that can clash with this menu group, in
            // file order; dxfNamesSeen stops a name from being scanned again when several local
            // actions share it.
            DoubleClickActionList dcaList = new DoubleClickActionList();
            PopulateDoubleClickActionList(menuGroup, dcaList);
            int nActionsCount = dcaList.Count;
            string actionName = null;

            foreach (DoubleClickAction da in localActions)
            {
                if (da == null)
                    continue;

                // Comparison - ignore the type since it can be any value
                actionName = da.DxfName;
                // Actions without a DXF name are never compared, and a name already handled for an
                // earlier local action is skipped because its icons were set in that pass.
                if (actionName == null || dxfNamesSeen.Contains(actionName))
                    continue;

                int nFirstDAFoundIndex = 0;
                DoubleClickAction daTemp = null;
                bool bMatchFound = false;  // only the first match doesn't have a duplicate sibling
                bool bIsDuplicate = false;

                // search from end to begin
                for (int n = nActionsCount - 1; n >= 0; n--)
                {
                    daTemp = dcaList[n];
                    if (daTemp == null || daTemp.DxfName == null)
                        continue;

                    if (string.Compare(daTemp.DxfName, actionName, System.StringComparison.Ordinal) == 0)
                    {
                        // Scanning backwards, the last matching action in dcaList is marked as not
                        // duplicate and every earlier match as duplicate. For example, with
                        // dcaList = [A, B, A] where only the third entry is local, n = 2 finds A
                        // first and gives it the normal icon, and n = 0 marks the first A as
                        // duplicate, but that one is not in this collection, so no node changes
                        // for it.
                        bIsDuplicate = false;
                        if (bMatchFound)
                        {
                            bIsDuplicate = true;
                        }
                        else
                        {
                            // first match found. let's continue looking for any other duplicates
                            if (string.Compare(daTemp.DxfName, actionName, System.StringComparison.Ordinal) == 0)
                            {
                                bMatchFound = true;
                            }
                        }

                        // update the UI node icon if needed
                        if (DoubleClickActions.Contains(daTemp))
                        {
                            // use indexof() implemented in the core object model
                            nFirstDAFoundIndex = DoubleClickActions.IndexOf(daTemp);
                            // The collection index is used directly as the child index, which
                            // lines up only because the guard above required equal counts and lazy
                            // loading to be off.
                            CUIDoubleClickActionNode daNode = (CUIDoubleClickActionNode)this.Nodes[nFirstDAFoundIndex];
                            if (daNode != null)
                                daNode.UpdateNodeIcon(bIsDuplicate);
                        }
                    }
                }

                // The name is recorded after all of its matches are updated, so later local
                // actions with the same name skip the scan.
                dxfNamesSeen.Add(actionName);
            }
        }

        private void PopulateDoubleClickActionList(MenuGroup menuGroup, DoubleClickActionList dcaList)
        {
            // MainForm.mainTab may be null; then the transfer-tab branch is skipped and the main
            // document's files are gathered.
            MainForm mainForm = MainForm.mainTab;

            // if we're inside the transfer tab, only check duplicates for this pane
            if (mainForm != null && mainForm.SelectedTab == MainForm.TabPageIndex.TransferTab)
            {
                // left tab 
                if (mainForm.TransferLeftMainCUIFile.MenuGroup.DoubleClickActions == menuGroup.DoubleClickActions)
                {
                    PopulateDoubleClickActionList(dcaList, mainForm.TransferLeftMainCUIFile);
                    return;
                }
                else if (mainForm.TransferRightMainCUIFile.MenuGroup.DoubleClickActions == menuGroup.DoubleClickActions)
                {
                    PopulateDoubleClickActionList(dcaList, mainForm.TransferRightMainCUIFile);
                    return;
                }
                else
                {
                    // A menu group in neither transfer pane gets an empty list, so
                    // RefreshChildNodeIcons finds no matches and changes no icons.
                    return;
                }
            }

            // in transfer mode, the left and right panes match up exactly --> no purpose in locating duplicates
            if (Document.EnterpriseCUIFile != null)
            {
                // The enterprise file and its partials are gathered first, then the main file and
                // its partials, in getOrderedPartialCUIs order; since the scan runs from the end,
                // the copy latest in this order is treated as the original and copies in earlier
                // files are flagged duplicate.
                PopulateDoubleClickActionList(dcaList, Document.EnterpriseCUIFile);
                foreach (CustomizationSection partial in Document.getOrderedPartialCUIs(Document.EnterpriseCUIDoc))
                {
                    PopulateDoubleClickActionList(dcaList, partial);
                }
            }
            PopulateDoubleClickActionList(dcaList, Document.MainCuiFile);
            foreach (CustomizationSection partial in Document.getOrderedPartialCUIs(Document.MainCuiDoc))
            {
                PopulateDoubleClickActionList(dcaList, partial);
            }
        }

        private void PopulateDoubleClickActionList(DoubleClickActionList dcaList, CustomizationSection cui)
        {
            // A file without a double-click collection contributes nothing; otherwise its actions
            // are appended in collection order.
            if (cui.MenuGroup.DoubleClickActions != null)
            {
                foreach (DoubleClickAction dca in cui.MenuGroup.DoubleClickActions)
                {
                    dcaList.Add(dca);
                }
            }
        }

        #endregion external event handlers 

        #region Drag and Drop

        /// <summary>
        /// Both action and command nodes may be dropped onto the collection node as children.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]{
                                                                            new DropPlayloadType(typeof(CUIDoubleClickActionNode), AllowedDropType.Child),
                                                                            new DropPlayloadType(typeof(CUIDoubleClickCmdNode), AllowedDropType.Child)
                                                                            };

        #endregion Drag and Drop

    }
}
