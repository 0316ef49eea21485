/*
 * Tree nodes for a ribbon customization editor: split buttons, separators, single-command holders
 * (the panel dialog box launcher and a split button's primary command) and panel sources. Each
 * node keeps its customization element in Tag and reads it back through a typed property. Tree
 * actions such as delete, rename, drops from the command list, clone and reorder become edits on
 * that element's item collections. After an edit, the node usually rebuilds the affected children
 * and calls SetIsModified on the element. The static AllowedDragDropPayLoadTypes tables list which
 * node types each node accepts as a drop payload, and whether as child, sibling or both.
 */
namespace Autodesk.AutoCAD.Customization
{

    #region class CUIRibbonSplitButtonNode

    /// <summary>
    /// Summary for CUIRibbonSplitButtonNode.
    /// </summary>
    internal class CUIRibbonSplitButtonNode : CUIRibbonItemNode
    {
        /// <summary>
        /// Passes the split button to the base as the node's element with the RibbonFlyout node
        /// type and image. It then sets the label, adds the primary command node as the first
        /// child, and rebuilds the children whenever the split button raises Modified.
        /// </summary>
        public CUIRibbonSplitButtonNode(RibbonSplitButton splitButton, CustomizationSection cuiFile) :
            base(cuiFile, splitButton, NodeTypes.RibbonFlyout, TreeNodeImageIndex.RibbonFlyout, null, false)
        {
            // SplitButton is read from Tag, so this call and the two after it rely on the base
            // constructor having stored the split button there.
            UpdateLabel();
            // The primary command node is always the first child; PopulateChildNodes restores the
            // same order on every rebuild.
            Nodes.Add(new CUIRibbonSplitButtonCommandNode(SplitButton.Command, CUIFile));
            SplitButton.Modified += SplitButton_Modified;
        }

        #region Properties
        /// <summary>
        /// Null when Tag holds anything other than a RibbonSplitButton; UpdateLabel and
        /// PopulateChildNodes check for that.
        /// </summary>
        internal RibbonSplitButton SplitButton => Tag as RibbonSplitButton;

        #endregion

        /// <summary>
        /// Detaches the split button from whichever container its parent node wraps: a row, a fold
        /// panel or a Quick Access Toolbar, tested in that order. The first parent whose wrapped
        /// object is non-null wins.
        /// </summary>
        protected override bool OnDeleteElement()
        {
            var parentNode = Parent as CUIRibbonFoldPanelNode;
            var parentRow = Parent as CUIRibbonRowNode;
            var parentQatToolbar = Parent as CUIQATToolbarNode;
            if (parentRow != null && parentRow.Row != null)
            {
                parentRow.Row.Items.Remove(SplitButton);
            }
            else if (parentNode != null && parentNode.FoldPanel != null)
            {
                parentNode.FoldPanel.Items.Remove(SplitButton);
            }
            else if (parentQatToolbar != null && parentQatToolbar.QATToolbar != null)
            {
                parentQatToolbar.QATToolbar.RibbonItems.Remove(SplitButton);
            }

            // Returns true even when the parent matched none of the three cases and nothing was
            // removed.
            return true;
        }

        /// <summary>
        /// A rename changes only the element's Text; the tree label is refreshed separately through
        /// UpdateLabel.
        /// </summary>
        override protected void setNewName(string name)
        {
            SplitButton.Text = name;
        }

        override internal void UpdateLabel()
        {
            if (SplitButton != null)
            {
                // Line breaks in the ribbon text become spaces, so a multi-line button caption
                // shows on a single tree line.
                Text = Util.ReplaceNewLineWithSpace(SplitButton.Text);
            }
        }

        /// <summary>
        /// Rebuilds the children from the model. The primary command node comes first, then one
        /// node per non-null item for which CUIRibbonItemNode.Create returns a node; items it maps
        /// to null get no node.
        /// </summary>
        override internal void PopulateChildNodes()
        {
            if (SplitButton == null)
            {
                return;
            }

            Nodes.Clear();
            // Right after Clear the collection is empty, so this branch runs on every rebuild and
            // re-adds the primary command node at index 0.
            if (Nodes.Count == 0)
            {
                Nodes.Add(new CUIRibbonSplitButtonCommandNode(SplitButton.Command, CUIFile));
            }

            foreach (RibbonItem item in SplitButton.Items)
            {
                if (item != null)
                {
                    CUIRibbonContainerTreeNode node = CUIRibbonItemNode.Create(CUIFile, item);
                    if (node != null)
                    {
                        Nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the tree in step with the model: any change reported by the split button triggers
        /// a full rebuild of its children.
        /// </summary>
        private void SplitButton_Modified(object sender, System.EventArgs e)
        {
            PopulateChildNodes();
        }

        /// <summary>
        /// Under a Quick Access Toolbar, the menu adds toolbar-specific entries (toolbar separator,
        /// new toolbar, new dropdown). Elsewhere it offers only a ribbon separator. Both cases then
        /// get rename, delete, duplicate, copy and paste.
        /// </summary>
        override protected void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            if (Parent is CUIQATToolbarNode)
            {
                addEditMenuItem(cm, "CM_InsertSeparator", new System.EventHandler(appendQATToolbarItemSeparator));
                addEditMenuItem(cm, "CM_New_QuickAccessToolbar", new System.EventHandler(cm_NewQATToolbar_Click));
                addEditMenuItem(cm, "CM_NewDropdown", new System.EventHandler(appendQATToolbarNewFlyout));
            }
            else
            {
                addEditMenuItem(cm, "CM_InsertSeparator", new System.EventHandler(appendRibbonItemSeparator));
            }

            addContextMenuRenameDelete(cm, new System.EventHandler(cm_Rename_Click), new System.EventHandler(cm_Remove_Click), true);
            addContextMenuDuplicateCopyPaste(cm);
        }

        /// <summary>
        /// The new separator is placed relative to LastNode, the last child of this split button.
        /// </summary>
        private void appendQATToolbarItemSeparator(object sender, System.EventArgs e)
        {
            addQATToolbarItemSeparator(this, LastNode);
        }

        override internal void cm_Rename_Click(object sender, System.EventArgs e)
        {
            startLabelEdit(this);
        }

        override protected void cm_Remove_Click(object sender, System.EventArgs e)
        {
            // Removal goes through the tree view's selection handling rather than deleting this
            // node directly.
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        /// <summary>
        /// Top and Bottom drops are passed to the parent with this node as the insertion point, so
        /// they land beside the split button. Middle drops add the macro as a new command button at
        /// the end of the split button's items. Controls and ribbon controls are refused with null.
        /// </summary>
        override internal System.Windows.Forms.TreeNode OnCommandListDrop(CommandListEntry cle, System.Windows.Forms.TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if (noMode != MultiSelectTreeview.NodeOverMode.Middle)
            {
                // Assumes the parent node is a CUIContainerTreeNode; any other parent type makes
                // this cast yield null.
                return ((Parent as CUIContainerTreeNode).OnCommandListDrop(cle, this, noMode, macroAction));
            }

            if (cle.Source == CommandList.kControl || cle.IsRibbonControl)
            {
                return null;
            }

            MenuMacro menuMacro = cle.MenuMacro;
            if (menuMacro == null)
            {
                return null;
            }

            MultiSelectTreeview mstv = TreeView as MultiSelectTreeview;
            RibbonSplitButton splitButton = SplitButton;
            // The new button is created with the split button as its owner before the macro's data
            // is copied in.
            RibbonCommandButton command = new RibbonCommandButton(splitButton);
            command.CopyFrom(menuMacro.macro);
            splitButton.Items.Add(command);
            // The search covers only this node's children, so it finds the new button only if the
            // child list was rebuilt after the Add; otherwise it returns whatever FindTreeNodeTag
            // yields for a miss.
            return mstv.FindTreeNodeTag(command, Nodes);
        }

        /// <summary>
        /// Cases are tested in order. Dropping above another split button lets the parent reorder
        /// the siblings. Dropping on the primary command node overwrites that command and moves
        /// nothing. Dropping on one of this node's own children reorders Items. Anything else is
        /// cloned or moved into this split button with moving set to true.
        /// </summary>
        override internal System.Windows.Forms.TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, System.Windows.Forms.TreeNode insertionNode, bool insertAfter)
        {
            // GetType equality requires the exact same type. A drop below a sibling split button
            // (insertAfter true) falls through to the later cases.
            if (insertionNode.GetType() == GetType() && !insertAfter)
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }

            if (insertionNode is CUIRibbonSplitButtonCommandNode)
            {
                RibbonSplitButtonCommand command = (insertionNode as CUIRibbonSplitButtonCommandNode).Tag as RibbonSplitButtonCommand;
                // nodes holds elements, not tree nodes. Only a single dragged command button or
                // ribbon button is copied into the primary command; larger or other selections
                // leave it unchanged, yet still return Nodes.
                if (nodes != null && nodes.Count == 1 && (nodes[0] is RibbonCommandButton || nodes[0] is RibbonButton))
                {
                    command.CopyFrom(nodes[0] as RibbonItem);
                }

                return Nodes;
            }

            if (Nodes.Contains(insertionNode))
            {
                return ReOrderingNodes(SplitButton.Items, nodes, insertionNode, insertAfter);
            }

            CloneOrMoveNodes(nodes, insertionNode, insertAfter, true);
            return Nodes;
        }

        /// <summary>
        /// Accepts only command button and separator nodes and wraps the source element in a
        /// one-item list. A Bottom position maps to insertAfter. The element is moved while the
        /// tree is dragging and copied otherwise. Because the insertion node is this node,
        /// CloneOrMoveNodes appends to the end whatever insertAfter is.
        /// </summary>
        override internal object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            if (sourceNode == null || (!(sourceNode is CUIRibbonCommandButtonNode) && !(sourceNode is CUIRibbonItemSeparatorNode)))
            {
                return null;
            }

            System.Collections.ArrayList nodes = new System.Collections.ArrayList();
            nodes.Add(sourceNode.Tag);

            return CloneOrMoveNodes(nodes, this, noMode == MultiSelectTreeview.NodeOverMode.Bottom ? true : false, MSTreeView.IsDragging ? true : false);
        }

        /// <summary>
        /// First checks that every element is a command button or a separator. Then, for each one,
        /// it creates a copy owned by this split button, places it, and when moving removes the
        /// original from its old container. Finally it rebuilds this node's children and marks the
        /// split button modified. The last copy created is returned.
        /// </summary>
        private CustomizationElement CloneOrMoveNodes(System.Collections.ArrayList nodes, System.Windows.Forms.TreeNode insertionNode, bool insertAfter, bool moving)
        {
            RibbonItem item = null;

            bool allowedForCloneOrMove = false;
            // The flag is overwritten on each pass and the loop stops at the first disallowed
            // element, so it ends true only if all elements pass. An empty list leaves it false,
            // and nothing happens.
            foreach (object i in nodes)
            {
                allowedForCloneOrMove = (i is RibbonCommandButton || i is RibbonSeparator) ? true : false;
                if (!allowedForCloneOrMove)
                {
                    break;
                }
            }

            if (allowedForCloneOrMove)
            {
                MultiSelectTreeview mstv = TreeView as MultiSelectTreeview;
                foreach (object n in nodes)
                {
                    RibbonItem fromItem = n as RibbonItem;
                    if (fromItem != null)
                    {
                        // item is not reset between passes, but the earlier check ensures every
                        // element matches one of these two branches, so a fresh copy is made each
                        // time.
                        if (fromItem is RibbonCommandButton)
                        {
                            item = new RibbonCommandButton(SplitButton);
                        }
                        else if (fromItem is RibbonSeparator)
                        {
                            item = new RibbonSeparator(SplitButton);
                        }

                        if (item != null)
                        {
                            item.CopyFrom(fromItem);
                            // Dropping onto the split button node itself appends. Dropping onto an
                            // element already in the split button's container inserts next to it.
                            // For any other insertion node the copy is made but not added
                            // anywhere.
                            if (insertionNode == this)
                            {
                                SplitButton.Items.Add(item);
                            }
                            else if (SplitButton.ContainerCollection.Contains(insertionNode.Tag as CustomizationElement))
                            {
                                CustomizationElement element = insertionNode.Tag as CustomizationElement;
                                // The position comes from the ElementID lookup. For an insert
                                // before the target, it is lowered by one when above 1. Example:
                                // target index 3 with insertAfter false gives Insert(2, item);
                                // with insertAfter true it gives Insert(3, item). Indexes 0 and 1
                                // are never lowered.
                                int nIndex = SplitButton.ContainerCollection.IndexOf(element.ElementID);
                                if (!(insertAfter) && nIndex > 1)
                                {
                                    nIndex = nIndex - 1;
                                }

                                SplitButton.Items.Insert(nIndex, item);
                            }
                        }

                        // When moving, the original leaves its old parent container only after the
                        // copy has been placed. The old parent's tree node, found anywhere in the
                        // tree by its tag, is then rebuilt so the moved item disappears from it.
                        if (moving && fromItem.Parent != null && fromItem.Parent is ICustomizationContainer)
                        {
                            ICustomizationContainer container = fromItem.Parent as ICustomizationContainer;
                            container.ContainerCollection.RemoveAt(container.ContainerCollection.IndexOf(fromItem.ElementID));
                            CUITreeNode parentNode = mstv.FindTreeNodeTag(fromItem.Parent, mstv.Nodes) as CUITreeNode;
                            if (parentNode != null)
                            {
                                parentNode.rePopulateChildNodes();
                            }
                        }
                    }
                }

                // Rebuilding and marking modified happen once, after all elements are handled, not
                // per element.
                rePopulateChildNodes();
                SplitButton.SetIsModified();
            }

            // Null when the whole operation was rejected; with several elements only the last copy
            // comes back.
            return item;
        }

        /// <summary>
        /// Command buttons and separators may be dropped as children or siblings (Both). The other
        /// ribbon item node types listed here are accepted only as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Both),
            new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Both),
            new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonRowPanelNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonToggleButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonDataBoundDropDownNode), AllowedDropType.Sibling)
        };
    } // end class CUIRibbonSplitButtonNode
    #endregion

    #region class CUIRibbonItemSeparatorNode

    /// <summary>
    /// Summary for CUIRibbonItemSeparatorNode.
    /// </summary>
    internal class CUIRibbonItemSeparatorNode : CUIRibbonItemNode
    {
        /// <summary>
        /// Separators show the fixed label "--" and use the command image; the base constructor
        /// receives the same label.
        /// </summary>
        public CUIRibbonItemSeparatorNode(RibbonSeparator rs, CustomizationSection cuiFile) :
            base(cuiFile, rs, NodeTypes.RibbonItemSeparator, TreeNodeImageIndex.Command, "--", false)
        {
            this.Text = "--";
        }

        #region Properties
        internal RibbonSeparator Separator => Tag as RibbonSeparator;

        #endregion

        /// <summary>
        /// Passes a null rename handler and false, so separators get delete, duplicate, copy and
        /// paste but no working rename.
        /// </summary>
        override protected void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);
            addContextMenuRenameDelete(cm, null, new System.EventHandler(cm_Remove_Click), false);
            addContextMenuDuplicateCopyPaste(cm);
        }

        override protected void cm_Remove_Click(object sender, System.EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(false, false);
        }

        /// <summary>
        /// Removes the separator from a parent row, split button or Quick Access Toolbar item list.
        /// Any other parent leaves the model unchanged, and true is returned in every case.
        /// </summary>
        override protected bool OnDeleteElement()
        {
            if (Parent is CUIRibbonRowNode)
            {
                CUIRibbonRowNode node = Parent as CUIRibbonRowNode;
                if (node.Row != null && Separator != null)
                {
                    node.Row.Items.Remove(Separator);
                }
            }
            else if (Parent is CUIRibbonSplitButtonNode)
            {
                CUIRibbonSplitButtonNode node = Parent as CUIRibbonSplitButtonNode;
                if (node.SplitButton != null && Separator != null)
                {
                    node.SplitButton.Items.Remove(Separator);
                }
            }
            else if (Parent is CUIQATToolbarNode)
            {
                CUIQATToolbarNode node = Parent as CUIQATToolbarNode;
                if (node.QATToolbar != null && node.QATToolbar.RibbonItems != null && Separator != null)
                {
                     node.QATToolbar.RibbonItems.Remove(Separator);
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts only menu macros and ribbon controls. The drop is handled by
        /// CUIRibbonRowNode.CommandListDrop, which gets the parent's element and node, so the new
        /// item goes into the container holding the separator.
        /// </summary>
        override internal System.Windows.Forms.TreeNode OnCommandListDrop(CommandListEntry cle, System.Windows.Forms.TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if (!(cle.isMenuMacro || cle.IsRibbonControl))
            {
                return null;
            }

            return CUIRibbonRowNode.CommandListDrop(mCUIFile, Parent.Tag as RibbonItem, Parent, cle, insertionNode, noMode, macroAction);
        }

        /// <summary>
        /// Every entry is Sibling only, so nothing is dropped into a separator.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonRowPanelNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonToggleButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonDataBoundDropDownNode), AllowedDropType.Sibling)
        };

    } // end class CUIRibbonItemSeparatorNode
    #endregion

    #region class CUIRibbonCommandHolderNode

    /// <summary>
    /// Summary for CUIRibbonCommandHolderNode.
    /// </summary>
    internal abstract class CUIRibbonCommandHolderNode : CUIRibbonItemNode
    {
        /// <summary>
        /// Abstract base for nodes that hold one command reference instead of an item list.
        /// Subclasses set their own labels; this constructor fixes only the node type and the
        /// dialog-box-launcher image.
        /// </summary>
        public CUIRibbonCommandHolderNode(RibbonCommandHolder item, CustomizationSection cuiFile) :
            base(cuiFile, item, NodeTypes.RibbonItem, TreeNodeImageIndex.RibbonDialogBoxLauncher, null, false)
        {
        }

        #region Properties
        internal RibbonCommandHolder Launcher => Tag as RibbonCommandHolder;

        #endregion

        /// <summary>
        /// Deleting clears the command reference rather than removing the element. It returns
        /// false, unlike the other OnDeleteElement overrides here, because the holder itself stays
        /// in its parent.
        /// </summary>
        override protected bool OnDeleteElement()
        {
            if (Launcher != null)
            {
                Launcher.CommandID = null;
            }

            return false;
        }

        /// <summary>
        /// Only menu macros are accepted. A Middle drop copies the macro into the holder. A Bottom
        /// drop under a split button is passed to that split button, which receives Bottom and so
        /// forwards it to its own parent with the split button as the insertion point. Everything
        /// else, including Top, returns null.
        /// </summary>
        override internal System.Windows.Forms.TreeNode OnCommandListDrop(CommandListEntry cle, System.Windows.Forms.TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if (!(cle.isMenuMacro))
            {
                return null;
            }

            MenuMacro menuMacro = cle.MenuMacro;
            if (menuMacro == null)
            {
                return null;
            }

            if (noMode == MultiSelectTreeview.NodeOverMode.Middle)
            {
                Launcher.CopyFrom(menuMacro);
                return this;
            }
            else if (noMode == MultiSelectTreeview.NodeOverMode.Bottom && Parent is CUIRibbonSplitButtonNode)
            {
                return ((Parent as CUIRibbonSplitButtonNode).OnCommandListDrop(cle, this, noMode, macroAction));
            }

            return null;
        }

        /// <summary>
        /// Cloning never creates an element: the source command holder, command button or ribbon
        /// button is copied into this holder, and the holder node is returned.
        /// </summary>
        override internal object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            if (!(sourceNode is CUIRibbonCommandHolderNode || sourceNode is CUIRibbonCommandButtonNode || sourceNode is CUIRibbonButtonNode))
            {
                return null;
            }

            Launcher.CopyFrom(sourceNode.Tag as RibbonItem);
            return this;
        }

        /// <summary>
        /// Drops aimed at the upper third of the node are refused. Example: with Bounds.Height 18,
        /// the limit is 18 / 3 = 6; a pointer 4 pixels below the top gets None, and one 10 pixels
        /// down goes to the base handling.
        /// </summary>
        override internal void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            if (MSTreeView.PointToClient(System.Windows.Forms.Cursor.Position).Y - Bounds.Top < ((Bounds.Height / 3)))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
                return;
            }

            base.OnDragOver(e);
        }

        /// <summary>
        /// Rename is listed but disabled with no handler. Removing the primary command is enabled
        /// only when editing is allowed and a CommandID is set. Copy appears only if dragging is
        /// allowed, and Paste needs both paste permission and editing.
        /// </summary>
        override protected void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);
            addMenuItem(cm, "CM_Rename", null, false);

            bool enabled = IsEditEnable && Launcher != null && !string.IsNullOrEmpty(Launcher.CommandID);
            addMenuItem(cm, "CM_Remove_PRIMARY_Command", new System.EventHandler(cm_Remove_Click), enabled);
            addMenuItemSeparator(cm);

            if (IsStartDragAllowed())
            {
                addMenuItem(cm, "CM_Copy", new System.EventHandler(cm_Copy_Click), true);
            }

            addMenuItem(cm, "CM_Paste", new System.EventHandler(cm_Paste_Click), IsPasteAllowed() && IsEditEnable);
        }
    } // end class CUIRibbonCommandHolderNode
    #endregion

    #region class CUIRibbonDialogBoxLauncherNode

    /// <summary>
    /// Summary for CUIRibbonDialogBoxLauncherNode.
    /// </summary>
    internal class CUIRibbonDialogBoxLauncherNode : CUIRibbonCommandHolderNode
    {
        /// <summary>
        /// The label comes from a localized resource string rather than from the launcher element.
        /// </summary>
        public CUIRibbonDialogBoxLauncherNode(RibbonDialogBoxLauncher item, CustomizationSection cuiFile) :
            base(item, cuiFile)
        {
            Text = LocalResources.GetString("Panel_Dialog_Box_Launcher");
        }

        #region Properties
        internal RibbonDialogBoxLauncher DialogBoxLauncher => Tag as RibbonDialogBoxLauncher;
        #endregion

        /// <summary>
        /// When the drag carries a non-empty CommandList, every entry must be a menu macro or a
        /// ribbon control that resolves to a plain RibbonButton. The first failing entry sets None.
        /// If all pass, the method returns without setting Effect and without the base upper-third
        /// check. Other payloads go to the base handling.
        /// </summary>
        override internal void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            CommandList commandList = (CommandList)e.Data.GetData(typeof(CommandList));
            if (commandList != null && commandList.Count > 0)
            {
                foreach (CommandListEntry cle in commandList)
                {
                    if (!(cle.isMenuMacro || cle.IsRibbonControl))
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.None;
                        return;
                    }
                    else if (cle.IsRibbonControl && !IsRibbonButton(cle.Uid))
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.None;
                        return;
                    }
                }

                return;
            }

            base.OnDragOver(e);
        }

        /// <summary>
        /// Looks up the ribbon control by id. An unknown id gives false. The full type name check
        /// rejects subclasses of RibbonButton, so only that exact type passes.
        /// </summary>
        private bool IsRibbonButton(string id)
        {
            Autodesk.Windows.RibbonItem ribbonItem = Autodesk.AutoCAD.Internal.Windows.RibbonContent.GetRibbonControl(id, false);
            if (ribbonItem == null)
            {
                return false;
            }

            return (ribbonItem is Autodesk.Windows.RibbonButton && ribbonItem.GetType().FullName == "Autodesk.Windows.RibbonButton");
        }

        /// <summary>
        /// The drop position is ignored. A ribbon control sets the command id directly, but only if
        /// it is a plain RibbonButton. Any other entry is treated as a macro and copied in, or
        /// refused with null when it has no MenuMacro.
        /// </summary>
        override internal System.Windows.Forms.TreeNode OnCommandListDrop(CommandListEntry cle, System.Windows.Forms.TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if (cle.IsRibbonControl)
            {
                if (!IsRibbonButton(cle.Uid))
                {
                    return null;
                }

                Launcher.CommandID = cle.Uid;
                return this;
            }

            MenuMacro menuMacro = cle.MenuMacro;
            if (menuMacro == null)
            {
                return null;
            }

            Launcher.CopyFrom(menuMacro);
            return this;
        }

        /// <summary>
        /// Only command buttons and ribbon buttons are listed, and only as children.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Child),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Child)
        };
    } // end class CUIRibbonDialogBoxLauncherNode
    #endregion

    #region class CUIRibbonSplitButtonCommandNode

    /// <summary>
    /// Summary for CUIRibbonSplitButtonCommandNode.
    /// </summary>
    internal class CUIRibbonSplitButtonCommandNode : CUIRibbonCommandHolderNode
    {
        public CUIRibbonSplitButtonCommandNode(RibbonSplitButtonCommand item, CustomizationSection cuiFile) :
            base(item, cuiFile)
        {
            Text = LocalResources.GetString("Panel_SplitButton_PrimaryCommand_Launcher");
        }

        #region Properties
        internal RibbonSplitButtonCommand Command => Tag as RibbonSplitButtonCommand;
        #endregion

        /// <summary>
        /// A Bottom drop goes to the parent split button as a Middle drop, so the macro is appended
        /// to the split button's items as a new command button. Other positions use the base rule:
        /// Middle overwrites the primary command and Top returns null.
        /// </summary>
        override internal System.Windows.Forms.TreeNode OnCommandListDrop(CommandListEntry cle, System.Windows.Forms.TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if (noMode == MultiSelectTreeview.NodeOverMode.Bottom)
            {
                return CUIParent.OnCommandListDrop(cle, insertionNode, MultiSelectTreeview.NodeOverMode.Middle, macroAction);
            }

            return base.OnCommandListDrop(cle, insertionNode, noMode, macroAction);
        }

        /// <summary>
        /// Dropped command holders and buttons are accepted only as siblings.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonSplitButtonCommandNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling)
        };
    } // end class CUIRibbonSplitButtonCommandNode
    #endregion

    #region class CUIRibbonPanelSourceNode

    /// <summary>
    /// Summary for CUIRibbonPanelSourceNode.
    /// </summary>
    internal class CUIRibbonPanelSourceNode : CUIRibbonContainerTreeNode
    {
        /// <summary>
        /// The dialog box launcher node is added first, before any row or panel break node.
        /// </summary>
        public CUIRibbonPanelSourceNode(RibbonPanelSource ps, CustomizationSection cuiFile) :
            base(cuiFile, ps, NodeTypes.RibbonPanelSource, TreeNodeImageIndex.RibbonPanel, null, false)
        {
            UpdateLabel();
            Nodes.Add(new CUIRibbonDialogBoxLauncherNode(PanelSource.DialogBoxLauncher, CUIFile));
        }

        #region Properties
        internal RibbonPanelSource PanelSource => Tag as RibbonPanelSource;
        #endregion

        /// <summary>
        /// The panel's Name is preferred for the label; Text is used only when Name is null or
        /// empty.
        /// </summary>
        override internal void UpdateLabel()
        {
            if (PanelSource != null)
            {
                Text = Util.ReplaceNewLineWithSpace(!string.IsNullOrEmpty(PanelSource.Name) ? PanelSource.Name : PanelSource.Text);
            }
        }

        /// <summary>
        /// Adds the launcher node only when the node has no children. It then appends a numbered
        /// node for each row and a node for each panel break; other item kinds get no node. If no
        /// panel break exists, one is created and appended to both the model and the tree.
        /// </summary>
        override internal void PopulateChildNodes()
        {
            int nRowCount = 1;
            bool bHasPanelBreak = false;

            if (Nodes.Count == 0)
            {
                Nodes.Add(new CUIRibbonDialogBoxLauncherNode(PanelSource.DialogBoxLauncher, CUIFile));
            }

            foreach (RibbonItem item in PanelSource.Items)
            {
                if (item is RibbonRow)
                {
                    CUIRibbonRowNode rowNode = new CUIRibbonRowNode((item as RibbonRow), CUIFile);
                    // Numbering counts rows only: with items row, panel break, row, the two rows
                    // get indexes 1 and 2.
                    rowNode.Text = string.Format(LocalResources.GetString("TV_Row"), nRowCount++);
                    rowNode.PopulateChildNodes();
                    Nodes.Add(rowNode);
                }
                else if (item is RibbonPanelBreak)
                {
                    CUIRibbonPanelSlideoutSeparatorNode panelBreakNode = new CUIRibbonPanelSlideoutSeparatorNode((item as RibbonPanelBreak), CUIFile);
                    Nodes.Add(panelBreakNode);
                    bHasPanelBreak = true;
                }
            }

            if (!bHasPanelBreak)
            {
                // Rebuilding changes the model here: a panel break is appended to the end of the
                // panel's items, and the element is not marked modified.
                RibbonPanelBreak panelBreak = new RibbonPanelBreak(PanelSource);
                PanelSource.Items.Add(panelBreak);
                CUIRibbonPanelSlideoutSeparatorNode panelBreakNode = new CUIRibbonPanelSlideoutSeparatorNode(panelBreak, CUIFile);
                Nodes.Add(panelBreakNode);
            }
        }

        /// <summary>
        /// Dropping a panel onto a panel is passed up so the parent clones the whole panel. A row
        /// is copied into a new row appended to the panel. Its node is added, row labels are
        /// renumbered, the panel is marked modified, and the new row element is returned. Any other
        /// source returns null.
        /// </summary>
        override internal object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            if (sourceNode is CUIRibbonPanelSourceNode) // Cloning from itself, which means we are cloning the whole Panel
            {
                return (Parent as CUITreeNode).OnCloneNode(sourceNode, this, noMode, ref mAction, ref cAction);
            }
            else if (!(sourceNode is CUIRibbonRowNode))
            {
                return null;
            }

            RibbonRow sourceRow = (sourceNode as CUIRibbonRowNode).Row;
            RibbonRow row = new RibbonRow(PanelSource);
            row.CopyFrom(sourceRow);
            PanelSource.Items.Add(row);
            CUIRibbonRowNode rowNode = new CUIRibbonRowNode(row, CUIFile);
            Nodes.Add(rowNode);

            UpdateRowFlagAndLabel();
            PanelSource.SetIsModified();
            return row;
        }

        /// <summary>
        /// Dropping relative to another panel lets the parent reorder the panels. Otherwise the
        /// panel's own items are reordered, the children rebuilt, and the rows renumbered before
        /// the panel is marked modified.
        /// </summary>
        override internal System.Windows.Forms.TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, System.Windows.Forms.TreeNode insertionNode, bool insertAfter)
        {
            if (insertionNode.GetType() == GetType())
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }

            ReOrderingNodes(PanelSource.Items, nodes, insertionNode, insertAfter);
            rePopulateChildNodes();
            UpdateRowFlagAndLabel();
            PanelSource.SetIsModified();
            return Nodes;
        }

        /// <summary>
        /// Offers new panel and new row, then rename and delete, then duplicate, copy and paste.
        /// </summary>
        override protected void addContextMenuItems(System.Windows.Forms.ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);

            addEditMenuItem(cm, "CM_NewPanel", new System.EventHandler(cm_NewRibbonPanel_Click));
            addEditMenuItem(cm, "CM_NewRow", new System.EventHandler(cm_NewRibbonRow_Click));
            addContextMenuRenameDelete(cm, new System.EventHandler(cm_Rename_Click), new System.EventHandler(cm_Remove_Click), false);

            addContextMenuDuplicateCopyPaste(cm);
        }

        override internal void cm_Rename_Click(object sender, System.EventArgs e)
        {
            startLabelEdit(this);
        }

        override protected void cm_Remove_Click(object sender, System.EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        /// <summary>
        /// The tab sources and workspace tab nodes are gathered before the panel is removed,
        /// because afterwards Find no longer locates the panel in any tab source. Returns true.
        /// </summary>
        override protected bool OnDeleteElement()
        {
            System.Collections.ObjectModel.Collection<CUIRibbonTabSourceNode> tabSourceNodes = new System.Collections.ObjectModel.Collection<CUIRibbonTabSourceNode>();

            // Workspace ribbon update part 1 of 3: Find which tab source contains the panel source that is going to be deleted, and add it to the tab source node list
            foreach (RibbonTabSource tabSource in CUIFile.MenuGroup.RibbonRoot.RibbonTabSources)
            {
                if (tabSource.Find(PanelSource.ElementID) != null)
                {
                    CUIRibbonTabSourceNode tabSourceNode = MSTreeView.FindTreeNodeTag(tabSource) as CUIRibbonTabSourceNode;
                    if (tabSourceNode == null)
                    {
                        // If the tab source holding the panel has no tree node, the search ends
                        // and no tab source or workspace node is refreshed.
                        break;
                    }

                    tabSourceNodes.Add(tabSourceNode);
                    break; // We can break out of the loop here because we don't support the same panel being in multiple tab sources in multiple menus
                }
            }

            // Workspace ribbon update part 2 of 3: For each tab source node, find any workspaces that refer to its related tab source, and add each tab reference to a node list
            System.Collections.ObjectModel.Collection<CUIWSRibbonTabNode> tabReferenceNodes = new System.Collections.ObjectModel.Collection<CUIWSRibbonTabNode>();
            foreach (CUIRibbonTabSourceNode tabSourceNode in tabSourceNodes)
            {
                foreach (Workspace workspace in CUIFile.Workspaces)
                {
                    CUIWorkspaceNode workspaceNode = MSTreeView.FindTreeNodeTag(workspace) as CUIWorkspaceNode;
                    if (workspaceNode != null)
                    {
                        // The tab reference is looked up by the tab source's menu group name
                        // together with its element id.
                        WSRibbonTabSourceReference tabRef = workspace.WorkspaceRibbonRoot.FindTabReference(tabSourceNode.TabSource.MenuGroup.Name, tabSourceNode.TabSource.ElementID);
                        if (tabRef != null)
                        {
                            CUIWSRibbonTabNode tabReferenceNode = workspaceNode.MSTreeView.FindTreeNodeTag(tabRef) as CUIWSRibbonTabNode;
                            if (tabReferenceNode != null)
                            {
                                tabReferenceNodes.Add(tabReferenceNode);
                            }
                        }
                    }
                }
            }

            // Do the actual ribbon panel remove here, which will remove it from the tab, and remove tab references from workspaces.
            Ribbon.RemovePanel(PanelSource);

            // Workspace ribbon update part 3 of 3: Repopulate any of the tab source nodes we removed the panel source from, and repopulate any of the tab reference nodes that were found.
            foreach (CUIRibbonTabSourceNode tabSourceNode in tabSourceNodes)
            {
                tabSourceNode.rePopulateChildNodes();
            }

            foreach (CUIWSRibbonTabNode tabReferenceNode in tabReferenceNodes)
            {
                tabReferenceNode.rePopulateChildNodes();
            }

            return true;
        }

        /// <summary>
        /// One-shot flag: when it is set before a rename, that rename also writes the panel title
        /// (Text), and then the flag is cleared.
        /// </summary>
        internal bool mSetTitleToo = false;
        /// <summary>
        /// The new name goes to Name, which UpdateLabel prefers. Labels of panel references under
        /// the ribbon tabs node are then refreshed so they show the new name.
        /// </summary>
        override protected void setNewName(string name)
        {
            PanelSource.Name = name;
            if (mSetTitleToo)
            {
                PanelSource.Text = name;
                mSetTitleToo = false;
            }

            UpdateLabelOfPanelReferences(GetRibbonTabsNode());
        }

        /// <summary>
        /// Refreshes the labels of every panel reference to this panel under the ribbon tabs node.
        /// </summary>
        private void panel_Modified(object sender, System.EventArgs e)
        {
            UpdateLabelOfPanelReferences(GetRibbonTabsNode());
        }

        /// <summary>
        /// Searches exactly two levels: the children of node and their children. Matching is by
        /// PanelId against the panel's Id, and deeper nodes are not visited. A null node or panel
        /// does nothing.
        /// </summary>
        private void UpdateLabelOfPanelReferences(CUITreeNode node)
        {
            if (node == null || PanelSource == null)
            {
                return;
            }

            foreach (object o in node.Nodes)
            {
                foreach (CUITreeNode member in ((CUITreeNode)o).Nodes)
                {
                    if (member is CUIRibbonPanelSourceReferenceNode)
                    {
                        CUIRibbonPanelSourceReferenceNode panelSourceReferenceNode = (CUIRibbonPanelSourceReferenceNode)member;
                        if (panelSourceReferenceNode.PanelSourceReference.PanelId == PanelSource.Id)
                        {
                            member.UpdateLabel();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renumbers row nodes by their position among rows, skipping other node kinds. Only labels
        /// that differ are rewritten, and the text goes into both the node and its Row. Example:
        /// after the first of three rows is removed, the two that remain become rows 1 and 2.
        /// </summary>
        internal static void UpdateRowLabels(System.Windows.Forms.TreeNodeCollection nodes)
        {
            string rowText = LocalResources.GetString("TV_Row");
            int rowIndex = 1;

            foreach (CUITreeNode node in nodes)
            {
                string expectedRowLabel = string.Format(rowText, rowIndex);
                CUIRibbonRowNode rowNode = node as CUIRibbonRowNode;
                if (rowNode != null)
                {
                    if (expectedRowLabel != node.Text)
                    {
                        rowNode.Text = expectedRowLabel;
                        if (rowNode.Row != null)
                        {
                            rowNode.Row.Text = expectedRowLabel;
                        }
                    }

                    rowIndex++;
                }
            }
        }

        internal void UpdateRowFlagAndLabel()
        {
            UpdateRowLabels(Nodes);
        }

        /// <summary>
        /// Reports whether any panel in the parent's collection already has this name, ignoring
        /// case. If the parent's tag is not a RibbonPanelSourceCollection, it returns false.
        /// </summary>
        override protected bool itemExist(string name)
        {
            RibbonPanelSourceCollection collection = Parent.Tag as RibbonPanelSourceCollection;

            if (collection != null)
            {
                foreach (RibbonPanelSource panelSource in collection)
                {
                    if (string.Compare(panelSource.Name, name, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Other panels may be dropped only beside this one, while rows may be dropped into it.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIRibbonPanelSourceNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonRowNode), AllowedDropType.Child)
        };
    } // end class CUIRibbonPanelSourceNode
    #endregion

} // end namespace
