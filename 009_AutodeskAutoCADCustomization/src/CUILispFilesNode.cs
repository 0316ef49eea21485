/*
 * Shows the LISP files of a customization section as a container node with one child per file
 * path, and edits that path list directly. Loading through a multi-select file dialog adds only
 * paths that are not already present, compared case-insensitively. Unload, delete, reordering and
 * cloning remove, move or insert strings in the same LspFileCollection held in the container's
 * Tag. After most edits the container rebuilds its children from the collection and flags the menu
 * group's LISP list as modified.
 */
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Customization;
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUILispFilesNode : CUIContainerTreeNode
    {
        public CUILispFilesNode(LspFileCollection lispFiles,CustomizationSection cuiFile) :
            base(cuiFile, lispFiles, NodeTypes.LispFiles, TreeNodeImageIndex.LispFiles, "TV_LISPFiles", true)
        {
        }


        internal override void PopulateChildNodes()
        {
            // Tag holds the LspFileCollection passed to the constructor, and each string becomes a
            // child node whose Tag is the full path.
            LspFileCollection lisps = Tag as LspFileCollection;
            if (lisps != null)
            {
                foreach (String lisp in lisps)
                {
                    CUILispFileNode n = new CUILispFileNode( lisp, mCUIFile);
                    Nodes.Add(n);
                }
            }
        }

        #region CLONE
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            TreeNode realInsNode = getInsertionNode(insertionNode, insertAfter);
            // The move proceeds only when there is no target or the target is not one of the moved
            // files. Dropping a selection onto one of its own members leaves the list untouched.
            if(realInsNode == null ||  ! nodes.Contains(realInsNode.Tag))
            {
                LspFileCollection lspFiles = this.Tag as LspFileCollection;
                // The moved files are removed before the target index is looked up, so the index
                // is correct. For example, with [a, b, c] and a moved before c, removal gives [b,
                // c], c is at index 1, and insertion yields [b, a, c].
                foreach(String l in nodes) 
                    lspFiles.Remove(l);
                // With no target, the files are appended at the end.
                int insertionIndex = realInsNode == null ? lspFiles.Count : lspFiles.IndexOf(realInsNode.Tag as String);
                lspFiles.InsertRange(insertionIndex, nodes);
                // Rebuilding the children from the collection keeps the tree order in step with
                // the list.
                rePopulateChildNodes();
                mCUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.kLspFiles);
            }
            return Nodes;
        }

        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // An insertion point is read only when the node under the drop is a shortcut key node;
            // otherwise it stays null.
            Object insPoint = nodeOver is CUIShortcutKeyNode ? getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Top ) : null;
            CUILispFileNode srcFileNode = sourceNode as CUILispFileNode;
            if (srcFileNode != null)
            {
                String lispFile = srcFileNode.Tag as string;
                LspFileCollection lspFiles = this.Tag as LspFileCollection;
                // With no insertion point, the path is inserted at the front. With one, it goes at
                // the index where that same path is currently found.
                int insertionIndex = 0;
                if (insPoint != null)
                    insertionIndex = lspFiles.IndexOf(lispFile);
                lspFiles.Insert(insertionIndex, lispFile);
                // The path string itself is returned as the cloned object.
                return lispFile;
            }
            return null;
        }
        #endregion

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            this.addEditMenuItem(cm, "CM_LoadLISP", new EventHandler(this.onLoadLisp_Click));
        }

        private void onLoadLisp_Click(object s, EventArgs e)
        {
            OnLoadLispFile();
        }

        internal void OnLoadLispFile()
        {
            // The dialog accepts several LSP files at once and leaves the current directory
            // unchanged.
            Autodesk.AutoCAD.Windows.OpenFileDialog loadDialog = new Autodesk.AutoCAD.Windows.OpenFileDialog(LocalResources.GetString("DLG_LoadLispFiles"), "",
                "LSP", "", Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.AllowMultiple | Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.NoChangeDirectory);
            if (loadDialog.ShowDialog() == DialogResult.OK)
            {
                LspFileCollection lisps = this.Tag as LspFileCollection;
                string[] files = loadDialog.GetFilenames();
                foreach (String lisp in files)
                {
                    bool duplicate = false;
                    foreach (String existingFile in lisps)
                    {
                        // Paths are compared ordinally ignoring case, so a.lsp and A.LSP count as
                        // the same file. A duplicate raises an alert naming the chosen path and is
                        // skipped.
                        if (String.Compare(existingFile, lisp, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            MainForm.ShowAlert(string.Format(LocalResources.GetString("MSG_LispFileAlreadyLoaded"), lisp));
                            duplicate = true;
                            break;
                        }
                    }

                    if (!duplicate)
                    {
                        mCUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.kLspFiles);
                        lisps.Add(lisp);
                    }
                }
            }
            // This also runs when the dialog is cancelled, so the children are rebuilt either way.
            rePopulateChildNodes();
        }
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] {new DropPlayloadType( 
            typeof(CUILispFileNode),AllowedDropType.Child  )};

    }


    internal class CUILispFileNode : CUIItemTreeNode
    {
        /// <summary>
        /// The label is only the file-name part of the path, while Tag keeps the full path that the
        /// parent collection stores.
        /// </summary>
        public CUILispFileNode(string lispFile, CustomizationSection cuiFile) :
            base(cuiFile, lispFile, NodeTypes.LispFile,TreeNodeImageIndex.LispFile, System.IO.Path.GetFileName(lispFile), false )
        {
        }

        protected override bool OnDeleteElement()
        {
            // Removal succeeds only when the parent's Tag is a collection that contains this exact
            // path; otherwise false is returned.
            LspFileCollection lisps = Parent.Tag as LspFileCollection;
            if (lisps != null && lisps.Contains(Tag as string))
            {
                lisps.Remove(Tag as string);
                return true;
            }
            return false;
        }

        #region DRAG/DROP
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }
        #endregion
        #region ContextMenu
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            this.addEditMenuItem(cm,"CM_LoadLISP", new EventHandler(this.looadLisp_Click));
            this.addEditMenuItem(cm,"CM_Unload", new EventHandler(this.unload_Click));
            this.addContextMenuRenameDelete(cm, null, new EventHandler(this.cm_Remove_Click), true );

        }

        private void unload_Click(object sender, EventArgs e)
        {
            // Acts on every selected node, not just this one. Each node's path is removed from
            // this node's parent collection, and the LISP list is marked modified for each
            // removal.
            System.Collections.IList lispFileColl = Parent.Tag as System.Collections.IList;
            if (lispFileColl == null) return;
            
            foreach (object n in MSTreeView.GetOrderedSelection())
            {
                String lispFile = (n as CUITreeNode).Tag as string;
                if (lispFile != null)
                {
                    lispFileColl.Remove(lispFile);
                    mCUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.kLspFiles);
                }
            }
            
            // The parent is rebuilt once, after all removals.
            CUIParent.rePopulateChildNodes();
        }

        private void looadLisp_Click(object sender, EventArgs e)
        {
            CUILispFilesNode parentnode = Parent as CUILispFilesNode;
            // The modified flag is set before the dialog opens, so it is set even if no file is
            // chosen.
            mCUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.kLspFiles);
            if (parentnode != null)
                parentnode.OnLoadLispFile();
        }
        #endregion
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { new DropPlayloadType(
            typeof(CUILispFileNode),AllowedDropType.Sibling )};			
    }

}
