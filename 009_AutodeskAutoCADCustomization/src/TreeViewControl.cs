/*
 * Builds and manages a tree view of customization (CUI) files inside a user control, wrapping a
 * MultiSelectTreeview. Public Populate methods clear or extend the tree, build one top node per
 * file, and fill it with category nodes. Each category node then fills in its own children through
 * PopulateChildNodes. The fields mPopulateMode and mCurrentCUIFile record the last full population
 * so Repopulate can rebuild the same view. Selection and menu-toggle changes reach listeners
 * through the ItemSelected and MenuItemToggled events, which callers raise through the Fire
 * methods.
 */
using System;
using System.Collections;
using System.Drawing;
using Autodesk.AutoCAD.Customization;
using System.Windows.Forms;
using System.IO;


using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal;

using Exception = System.Exception;

namespace Autodesk.AutoCAD.Customization
{
    public class TreeViewControl : UserControl
    {
        /// <summary>
        /// The inner tree that holds every node; most public members pass straight through to it.
        /// </summary>
        private MultiSelectTreeview treeView;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The file the current view was built from; Repopulate rebuilds from it and does nothing
        /// while it is null.
        /// </summary>
        CustomizationSection mCurrentCUIFile;
        /// <summary>
        /// Top node of the file shown by the private PopulateAsMainCUIFile; it is replaced on each
        /// such call.
        /// </summary>
        TreeNode mMainCUINode=null;

        /// <summary>
        /// Which Populate path built the tree last, so Repopulate can choose the same one.
        /// </summary>
        private PopulateMode mPopulateMode;

        public TreeViewControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Shows or hides checkboxes for the tree control.
        /// </summary>
        [
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(false),
        System.ComponentModel.Description("Show Checkboxes"),
        ]
        public bool Checkboxes
        {
            // Passes through to the inner tree, so setting it changes the tree's CheckBoxes
            // directly.
            get { return treeView.CheckBoxes; }
            set { treeView.CheckBoxes = value; }
        }

        public MultiSelectTreeview TreeView
        {
            // Exposes the inner tree so callers can reach its members that this control does not
            // wrap.
            get { return treeView; }
        }

        /// <summary>
        /// Sets the checkboxes to a specified state.
        /// </summary>
        /// <param name="state">1 to check; 2 to fill; anything else will uncheck existing checks.</param>
        /// 
        public void SetCheckboxState(int state)
        {
            // Only the root nodes are visited here; the per-node overload hands each root to the
            // inner tree, which sets the whole subtree.
            foreach (TreeNode tn in treeView.Nodes)
            {
                SetCheckboxState(tn, state);
            }
        }

        /// <summary>
        /// Sets the color of the text of a tree node.
        /// </summary>
        /// <param name="tn">The node whose text you want to set the color for.</param>
        /// <param name="color">The color for the text of the node.</param>
        public static void SetTextColor(TreeNode tn, Color color)
        {
            (tn as CUITreeNode).ForeColor = color;

            // Every node in the subtree must be a CUITreeNode, because each recursive call casts
            // its node the same way.
            CUITreeNode tnCUITemp = tn as CUITreeNode;
            // Sets the owning tree's ForeColor as well as the node's, so the control's default
            // text colour becomes the last colour set.
            tn.TreeView.ForeColor = color;

            // go through all the children of this tn
            foreach (TreeNode childNode in tnCUITemp.Nodes)
            {
                SetTextColor(childNode, color);
            }
        }

        /// <summary>
        /// Recursive method to set the checkboxes to a specified state for the given node and its children.
        /// </summary>
        /// <param name="tn">The node and its children to set the state for.</param>
        /// <param name="state">1 to check; 2 to fill; anything else will uncheck existing checks.</param>
        public void SetCheckboxState(TreeNode tn, int state)
        {
            // State 1 checks, 2 fills, and any other value clears; the inner tree handles the
            // work.
            treeView.SetCheckboxState(tn, state);
        }

        public void ShowDefaultContextMenu()
        {
            return;
        }

        public TreeNode FindTreeNode(TreeNode node)
        {
            return treeView.FindTreeNode(node);
        }

        public TreeNode FindTreeNode(string nodeText)
        {
            return treeView.FindTreeNode(nodeText);
        }

        /// <summary>
        /// Returns the node whose tag has been set to the given tag.
        /// </summary>
        /// <param name="tag">The tag to match.</param>
        /// <returns>The first tree node found with the given tag.</returns>
        /// 
        public CUITreeNode FindTreeNodeTag(object tag)
        {
            // Gives null when no node matches or when the match is not a CUITreeNode.
            return treeView.FindTreeNodeTag(tag) as CUITreeNode;
        }

        /// <summary>
        /// If the CUI has temporary override keys then this
        /// function will find and return that node.
        /// </summary>
        public CUITreeNode FindTemporaryOverrideKeysNode(CustomizationSection cui)
        {
            return treeView.FindTemporaryOverrideKeysNode(cui);
        }

        public CustomizationSection CurrentCUIFile
        {
            get
            {
                return mCurrentCUIFile;
            }
        }

        public void PopulateAsMainCUIFile(CustomizationSection cui)
        {
            // BeginUpdate stops the tree from redrawing while nodes are added, and EndUpdate at
            // the end repaints it once.
            treeView.BeginUpdate();

            // Passes false, so partial files are listed without their toolbars, menus and other
            // elements; the private overload clears the tree first.
            PopulateAsMainCUIFile(cui, false);

            mPopulateMode = PopulateMode.MainFile;

            mCurrentCUIFile = cui;

            treeView.EndUpdate();
        }

        public void PopulateAllCustomizationFiles(CustomizationSection cui)
        {
            // Clears the tree here as well, although PopulateAsMainCUIFile clears it again.
            ClearTree();

            Cursor.Current = Cursors.WaitCursor;

            treeView.BeginUpdate();

            // Passes true, so each resolved partial file also shows its own elements.
            PopulateAsMainCUIFile(cui, true);

            // When an enterprise file exists, it is added as a second top-level node after the
            // main file. That call sets mPopulateMode and mCurrentCUIFile for the enterprise file,
            // so the two lines below must stay after it.
            PopulateEnterpriseFile();

            // Setting AllFiles after the enterprise step means Repopulate rebuilds both files, not
            // only the enterprise one.
            mPopulateMode = PopulateMode.AllFiles;
            mCurrentCUIFile = cui;

            expandTopLevelNodes();

            Cursor.Current = Cursors.Default;

            treeView.EndUpdate();

            // The root node is the one the user most likely wants to see.
            // Ensure it is visible.
            treeView.Nodes[0].EnsureVisible();

        }

        public void PopulateEnterpriseFile()
        {
            // When the file at the configured enterprise path does not exist, nothing is added and
            // the mode and current file are left as they were.
            if (!System.IO.File.Exists(MainForm.EnterpriseCUIPath))
                return;

            // This may return null even when the path exists; in that case nothing is added
            // either.
            Document doc = Document.OpenEnterpriseCUIFile();
            if (doc != null)
            {

                CUIMainCUIFileNode mainNode = new CUIMainCUIFileNode(doc.CUIFile);
                treeView.Nodes.Add(mainNode);

                // Passes false for showEntries, then lists the enterprise file's partial files
                // with their details shown.
                PopulateAsStandAloneCUIFile(mainNode.Nodes, false, doc.CUIFile);

                PopulateAllPartialCUIFiles(mainNode.Nodes, doc.CUIFile, true);

                mPopulateMode = PopulateMode.EnterpriseFile;
                // Records the enterprise file as current, so Repopulate in EnterpriseFile mode
                // opens it again and does not use this stored value.
                mCurrentCUIFile = doc.CUIFile;

                this.expandTopLevelNodes();
            }
        }


        public void Repopulate()
        {
            treeView.BeginUpdate();

            Cursor.Current = Cursors.WaitCursor;

            // With no current file the tree is left unchanged, and only the cursor and update
            // calls run.
            if (mCurrentCUIFile != null)
            {
                // Clears once here, because some branches below, such as the standalone one, add
                // nodes without clearing.
                ClearTree();

                if (mPopulateMode == PopulateMode.AllFiles)
                {
                    // This call also calls BeginUpdate and EndUpdate, nested inside the pair in
                    // this method.
                    PopulateAllCustomizationFiles(mCurrentCUIFile);
                }
                else
                {
                    if (mPopulateMode == PopulateMode.EnterpriseFile)
                    {
                        PopulateEnterpriseFile();
                    }
                    else
                    {
                        if (mPopulateMode == PopulateMode.MainFile)
                        {
                            PopulateAsMainCUIFile(mCurrentCUIFile);
                        }
                        else
                        {
                            if (mPopulateMode == PopulateMode.Partial)
                            {
                                // Partial mode is set only by PopulateAsStandAloneCUIFile(cui), so
                                // it rebuilds that single-file view with its top node.
                                PopulateAsStandAloneCUIFile(mCurrentCUIFile);
                            }
                        }
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            treeView.EndUpdate();
        }

        public void PopulateAsTransferCUIFile(CustomizationSection cui)
        {
            this.ClearTree();

            treeView.BeginUpdate();

            Cursor.Current = Cursors.WaitCursor;

            // Adds the categories directly at root level with no file node above them, and passes
            // true for showEntries. It leaves mPopulateMode and mCurrentCUIFile unchanged.
            PopulateAsStandAloneCUIFile(treeView.Nodes, true, cui);

            Cursor.Current = Cursors.Default;

            treeView.EndUpdate();
        }

        public void PopulateAsStandAloneCUIFile(CustomizationSection cui)
        {
            // Does not clear the tree, so callers that want only this file must call ClearTree
            // first; Repopulate does so.
            treeView.BeginUpdate();

            Cursor.Current = Cursors.WaitCursor;

            CUIMainCUIFileNode mainNode = new CUIMainCUIFileNode(cui);
            treeView.Nodes.Add(mainNode);
            PopulateAsStandAloneCUIFile(mainNode.Nodes, true, cui);

            mCurrentCUIFile = cui;
            mPopulateMode = PopulateMode.Partial;

            Cursor.Current = Cursors.Default;

            treeView.EndUpdate();

            // Runs after EndUpdate, so the expansion is drawn at once.
            expandTopLevelNodes();
        }

        public void PopulateAsPartialCUIFile(CustomizationSection cui)
        {

            treeView.BeginUpdate();

            Cursor.Current = Cursors.WaitCursor;

            // Shows only the element categories, with no workspaces or partial-file list. The mode
            // and current file are left unchanged, so Repopulate does not rebuild this view.
            CUIMainCUIFileNode mainNode = new CUIMainCUIFileNode(cui);
            treeView.Nodes.Add(mainNode);
            PopulateTMElements(mainNode.Nodes, cui);
            PopulateSKMLLElements(mainNode.Nodes, false, cui);

            Cursor.Current = Cursors.Default;

            treeView.EndUpdate();

            expandTopLevelNodes();
        }

        public void ClearTree()
        {
            treeView.Nodes.Clear();
            // Passes an empty list to SelectNodes, so the multi-select state is reset along with
            // the nodes.
            treeView.SelectNodes(new System.Collections.ArrayList());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container made in InitializeComponent is disposed here; the tree itself is
            // a child control and is handled by the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        // events
        public delegate void TVCItemSelectedArgsEventHandler(System.Object sender, TVCItemSelectedArgs e);
        /// <summary>
        /// Raised through FireSelectedItemEvent, which other code calls; this control never raises
        /// it itself.
        /// </summary>
        public event TVCItemSelectedArgsEventHandler ItemSelected;

        public void FireSelectedItemEvent(TVCItemSelectedArgs arg)
        {
            // The null check skips the call when no handler is attached.
            if (ItemSelected != null)
                ItemSelected(this, arg);
        }

        public delegate void MenuItemToggledArgsEventHandler(System.Object sender, MenuItemToggledArgs e);
        public event MenuItemToggledArgsEventHandler MenuItemToggled;

        public void FireMenuItemToggledEvent(MenuItemToggledArgs arg)
        {
            // Same pattern as FireSelectedItemEvent: handlers run only when at least one is
            // attached.
            if (MenuItemToggled != null)
                MenuItemToggled(this, arg);
        }

        /// <summary>
        /// Creates the inner tree, turns on dragging and dropping, and keeps the selection visible
        /// when focus leaves. Layout values such as docking come from the form's resources through
        /// ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewControl));
            this.treeView = new MultiSelectTreeview();
            this.SuspendLayout();

            // 
            // treeView
            // 
            this.treeView.AllowDrag = true;
            this.treeView.AllowDrop = true;
            this.treeView.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.Name = "treeView";
            this.treeView.OverrideContextMenu = false;

            // 
            // TreeViewControl
            // 
            this.Controls.Add(this.treeView);

            this.Name = "TreeViewControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Read each time it is used, so changing the environment variable takes effect on the next
        /// population.
        /// </summary>
        static internal bool EnableDashboard
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("ENABLEDASHBOARD");
                // Case-insensitive match: "1", "yes" or "YES" enable it. An unset variable gives
                // null, which compares unequal to both strings, so the result is false.
                return ((String.Compare(s, "1", StringComparison.OrdinalIgnoreCase) == 0) ||
                         (String.Compare(s, "Yes", StringComparison.OrdinalIgnoreCase) == 0));
            }
        }

        // appends CUI tree nodes under the FullCustomization or MainCUIFile tree nodes
        private void PopulateAsMainCUIFile(CustomizationSection cui, bool showPartialDetails)
        {
            // Always starts from an empty tree, so the main file's node ends up as the only root
            // until PopulateEnterpriseFile adds another.
            ClearTree();

            mMainCUINode = new CUIMainCUIFileNode(cui);
            // The order of these calls sets the order of the category nodes: workspaces, toolbar
            // and menu elements, other elements, then partial files.
            PopulateWorkspaces(mMainCUINode.Nodes, cui);
            PopulateTMElements(mMainCUINode.Nodes, cui);
            PopulateSKMLLElements(mMainCUINode.Nodes, false, cui);
            PopulateAllPartialCUIFiles(mMainCUINode.Nodes, cui, showPartialDetails);

            // The node is added to the tree only after all its children are built, while the tree
            // is already in BeginUpdate from the caller.
            treeView.Nodes.Add(mMainCUINode);

            mCurrentCUIFile = cui;

            this.expandTopLevelNodes();
        }

        private void PopulateWorkspaces(TreeNodeCollection treeNodes, CustomizationSection cui)
        {
            // Workspaces are shown when there is no current host application services object or
            // when the host flag check returns true; otherwise no workspace node is added.
            if (HostApplicationServices.Current == null || Autodesk.AutoCAD.Internal.Utils.IsFlagOn(280, true))
            {
                if (cui == null || cui.Workspaces == null)
                {
                    return;
                }
                // Add the node for all workspaces
                CUIWorkspacesNode workspaces = new CUIWorkspacesNode(cui.Workspaces, cui);
                treeNodes.Add(workspaces);
                // Calls the TreeNode overload, which adds one child per workspace under the new
                // container node.
                this.PopulateWorkspaces(workspaces, cui);
                workspaces.Expand();


            }
        }

        private void PopulateAllPartialCUIFiles(TreeNodeCollection parent, CustomizationSection cui, bool showDetails)
        {
            // The container node is added before the null check, so a file with no partial-file
            // collection still shows an empty partial-files node.
            CUIPartialCUIFilesNode partialCUIsNode = new CUIPartialCUIFilesNode(cui);
            parent.Add(partialCUIsNode);

            PartialCuiFileCollection partialCUIFiles = cui.PartialCuiFiles;
            if (partialCUIFiles == null)
            {
                return;
            }

            foreach (string pathName in partialCUIFiles)
            {
                // Each listed path is looked up as an open document; a path that does not resolve
                // still appears as an unresolved placeholder, so no entry is dropped.
                Document doc = Document.GetPartialDocument(pathName);
                if (doc != null)
                {
                    this.PopulateAsPartialCUI(partialCUIsNode, pathName, doc.CUIFile, showDetails);
                }
                else
                {
                    this.PopulateAsUnresolvedCUI(partialCUIsNode, pathName, cui);
                }
            }
        }

        private void PopulateAsPartialCUI(CUITreeNode parent, string fname, CustomizationSection cui, bool showDetails)
        {
            CUIPartialCUIFileNode file = new CUIPartialCUIFileNode(fname, cui);
            parent.Nodes.Add(file);

            // When showDetails is false, only the file node is shown, with no children.
            if (showDetails)
            {
                this.PopulateTMElements(file.Nodes, cui);
                this.PopulateSKMLLElements(file.Nodes, false, cui);
            }
        }

        // Do not replace unresolved partial CUI files with empty CUIs.  The actual CUI files may be loaded later and that would happen to early
        private void PopulateAsUnresolvedCUI(CUITreeNode parent, string pathname, CustomizationSection cuiFile)
        {
            // Group name from the file name: for example "my tools.cuix" becomes "MY TOOLS", and
            // then "MY_TOOLS" after spaces are replaced.
            String groupName = System.IO.Path.GetFileNameWithoutExtension(pathname).ToUpper();
            groupName = groupName.Replace(' ', '_');
            // The placeholder points back to the parent file through ParentCUI and keeps the
            // original path, so the entry can still be matched to its file.
            CustomizationSection emptyCUI = new CustomizationSection { CUIFileName = pathname, MenuGroupName = groupName, ParentCUI = cuiFile };
            CUIUnresolvedCUIFileNode file = new CUIUnresolvedCUIFileNode(emptyCUI);
            parent.Nodes.Add(file);
        }

        /// <summary>
        /// Unlike the main-file view, this adds tool panels directly, and it lists no partial
        /// files.
        /// </summary>
        private void PopulateAsStandAloneCUIFile(TreeNodeCollection nodes, Boolean showEntries, CustomizationSection cui)
        {
            this.PopulateWorkspaces(nodes, cui);
            this.PopulateTMElements(nodes, cui);
            this.PopulateToolPanels(nodes, cui);
            this.PopulateSKMLLElements(nodes, showEntries, cui);
        }

        /// <summary>
        /// Populate the tree with UI (Toolbars, Menus, etc.) elements.
        /// </summary>
        /// <param name="tnColl">The main CUI tree node collection.</param>
        /// <param name="cui">The main CUI document.</param>
        private void PopulateTMElements(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // A null file or collection adds nothing, and neither does any helper below.
            if (cui == null || tnColl == null)
                return;

            // The call order sets the sibling order in the tree: quick access toolbars, ribbon,
            // panels (only when EnableDashboard is set), toolbars, then menus.
            PopulateQuickAccessToolbar(tnColl, cui);
            PopulateRibbon(tnColl, cui);

            if (EnableDashboard)
                PopulateToolPanels(tnColl, cui);

            PopulateToolbars(tnColl, cui);
            this.PopulateMenus(tnColl, cui);


        }//PopulateTMElements

        /// <summary>
        /// Populate the tree with the SKMLL elements (Shortcut Keys, Legacy, etc.).
        /// </summary>
        /// <param name="tnColl">The main CUI tree node collection.</param>
        /// <param name="showEntries">Show the entries for each instruction tag.</param>
        /// <param name="cui">The main CUI document.</param>
        private void PopulateSKMLLElements(TreeNodeCollection tnColl, Boolean showEntries, CustomizationSection cui)
        {
            // Same null guard as PopulateTMElements.
            if (cui == null || tnColl == null)
                return;

            this.PopulateQuickProperties(tnColl, cui);
            this.PopulateRolloverTooltips(tnColl, cui);
            this.PopulateShortcutMenus(tnColl, cui);
            // showEntries is passed in here, but the keyboard shortcuts node is built and filled
            // the same way whatever its value.
            this.populateKeyboardShorcuts(tnColl, showEntries, cui);
            this.populateDoubleClickActions(tnColl, cui);
            this.populateMouseButtons(tnColl, cui);
            this.populateLispFiles(tnColl, cui);
            this.populateLegacy(tnColl, cui);


        } // SKMLLElements

        /// <summary>
        /// Each workspace node gets only its own node here, and updateActiveLabel sets its label to
        /// reflect whether it is the active workspace.
        /// </summary>
        private void PopulateWorkspaces(TreeNode parent, CustomizationSection cui)
        {
            if (cui.Workspaces == null)
                return;

            foreach (Workspace workspace in cui.Workspaces)
            {
                CUIWorkspaceNode wsNode = new CUIWorkspaceNode(workspace, cui);
                parent.Nodes.Add(wsNode);

                wsNode.updateActiveLabel();
            }
        }

        /// <summary>
        /// Adds the toolbars, menus and dockable windows sub-nodes under a workspace node, in that
        /// order; each helper skips a null collection.
        /// </summary>
        internal void PopulateWorkspace(CUIWorkspaceNode wsNode, Workspace ws, CustomizationSection cui, bool showDockableWindow)
        {
            PopulateWsToolbars(wsNode, ws.WorkspaceToolbars, cui);
            PopulateWsMenus(wsNode, ws.WorkspacePopMenus, cui);
            PopulateDockableWindows(wsNode, ws.DockableWindows, cui);
        }

        private void PopulateDockableWindows(TreeNode parent, WorkspaceDockableWindowCollection wsEsws, CustomizationSection cui)
        {
            if (parent == null || cui == null || wsEsws == null)
                return;

            // Dockable windows also need a file, unlike the menu and toolbar helpers, which only
            // check the parent and collection.
            CUIWSDockableWindowsNode dockableWindowNode = new CUIWSDockableWindowsNode(wsEsws, cui);
            parent.Nodes.Add(dockableWindowNode);

            dockableWindowNode.PopulateChildNodes();
        }

        private void PopulateWsMenus(TreeNode parent, WorkspacePopMenuCollection wsPopMenus, CustomizationSection cuiFile)
        {
            if (parent == null || wsPopMenus == null)
                return;

            CUIWSMenusNode menuNode = new CUIWSMenusNode(wsPopMenus, cuiFile);
            parent.Nodes.Add(menuNode);
            menuNode.PopulateChildNodes();
        }

        private void PopulateWsToolbars(TreeNode parent, WorkspaceToolbarCollection wsToolbars, CustomizationSection cuiFile)
        {
            if (parent == null || wsToolbars == null)
                return;

            CUIWSToolbarsNode toolbarNode = new CUIWSToolbarsNode(wsToolbars, cuiFile);
            parent.Nodes.Add(toolbarNode);
            toolbarNode.PopulateChildNodes();
        }

        private void populateMouseButtons(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            MouseButtonGroupCollection mgc = cui.MenuGroup.MouseButtons;
            if (mgc == null)
                return;

            CUIMouseButtonsNode mouseBtns = new CUIMouseButtonsNode(mgc, cui);
            tnColl.Add(mouseBtns);

            // Populate the four standard button nodes.
            ButtonGroup btnGroup = mgc.GetGroupByNumber(1);
            // Groups 1 to 4 become Click, Shift+Click, Ctrl+Click and Ctrl+Shift+Click, labelled
            // with local resource strings. A group number that returns null is skipped in
            // populateMouseButtonGroup.
            populateMouseButtonGroup(mouseBtns, LocalResources.GetString("TV_Click"), btnGroup, cui);
            btnGroup = mgc.GetGroupByNumber(2);
            populateMouseButtonGroup(mouseBtns, LocalResources.GetString("TV_ShiftClick"), btnGroup, cui);
            btnGroup = mgc.GetGroupByNumber(3);
            populateMouseButtonGroup(mouseBtns, LocalResources.GetString("TV_CtrlClick"), btnGroup, cui);
            btnGroup = mgc.GetGroupByNumber(4);
            populateMouseButtonGroup(mouseBtns, LocalResources.GetString("TV_CtrlShiftClick"), btnGroup, cui);

            // Now do custom mouse buttons
            ArrayList cgroups = mgc.GetCustomGroups();

            Int32 i = 4; // arbitrary starting point
            // A custom group is shown only if it has at least one alias, and its first alias
            // becomes its label.
            foreach (ButtonGroup group in cgroups)
            {
                if (group.Aliases.Length > 0)
                {
                    populateMouseButtonGroup(mouseBtns, group.Aliases[0], group, cui);
                }
                i++;
            }
        }

        private void populateMouseButtonGroup(CUITreeNode parent, String label, ButtonGroup btnGroup, CustomizationSection cuiFile)
        {
            // Null groups are skipped, so a missing standard group leaves no empty node behind.
            if (btnGroup != null)
            {
                CUIMouseClickNode mouseBtnNode = new CUIMouseClickNode(btnGroup, label, cuiFile);
                parent.Nodes.Add(mouseBtnNode);
                mouseBtnNode.PopulateChildNodes();
            }
        }

        private void populateLispFiles(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // LISP files are listed when there is no current host application services object or
            // when the host is not an OEM build.
            if (HostApplicationServices.Current == null || (!Utils.IsOEM()))
            {
                LspFileCollection lspFiles = cui.MenuGroup.LspFiles;
                if (lspFiles == null)
                    return;

                CUILispFilesNode lisps = new CUILispFilesNode(lspFiles, cui);
                tnColl.Add(lisps);
                lisps.PopulateChildNodes();
            }
        }

        private void PopulateQuickProperties(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // The node is added without PopulateChildNodes; it is built from the file, a node type
            // and a resource key used for its label.
            CUIQuickPropertyNode quickProp = new CUIQuickPropertyNode(cui, NodeTypes.QuickProperty, "TV_QuickProperty");
            tnColl.Add(quickProp);


        }

        private void PopulateRolloverTooltips(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // Uses the same node class as quick properties; only the NodeTypes value and the label
            // key differ.
            CUIQuickPropertyNode quickProp = new CUIQuickPropertyNode(cui, NodeTypes.RolloverTooltip, "TV_RolloverToolTips");
            tnColl.Add(quickProp);


        }

        private void populateLegacy(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            CUILegacyNode legacy = new CUILegacyNode(cui);
            tnColl.Add(legacy);
            legacy.PopulateChildNodes();
        }

        private void populateKeyboardShorcuts(TreeNodeCollection tnColl, Boolean showEntries, CustomizationSection cui)
        {
            // Unlike most helpers, this does not check the accelerator collection for null before
            // building the node.
            CUIKeyboardShortCutsNode shortCutsNode = new CUIKeyboardShortCutsNode(cui.MenuGroup.Accelerators, cui);
            tnColl.Add(shortCutsNode);
            shortCutsNode.PopulateChildNodes();
        }

        private void PopulateShortcutMenus(TreeNodeCollection tnColl, CustomizationSection cuiFile)
        {
            if (tnColl == null)
                return;

            // The same PopMenus collection also feeds the Menus node in PopulateMenus, so the node
            // class decides which pop menus each one lists.
            PopMenuCollection menus = cuiFile.MenuGroup.PopMenus;
            if (menus == null)
                return;

            CUIShortcutMenusNode shortMenusNode = new CUIShortcutMenusNode(menus, cuiFile);
            tnColl.Add(shortMenusNode);
            shortMenusNode.PopulateChildNodes();
        }

        private CUIShortcutMenusNode getAllShortcutMenusNode()
        {
            // Finds the node by its localized display text, so it can only find it if that text is
            // unique in the tree. It returns null when the node is missing or of another type.
            TreeNode tn = this.FindTreeNode(LocalResources.GetString("TV_ShortcutMenus"));
            return tn as CUIShortcutMenusNode;


        }

        private void PopulateMenus(TreeNodeCollection tnColl, CustomizationSection cuiFile)
        {
            if (tnColl == null)
                return;

            PopMenuCollection menus = cuiFile.MenuGroup.PopMenus;
            if (menus == null)
                return;

            CUIMenusNode menusNode = new CUIMenusNode(menus, cuiFile);
            tnColl.Add(menusNode);
            
            if (menus != null)
                menusNode.PopulateChildNodes();
        }

        private void PopulateToolbars(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            ToolbarCollection toolbars = cui.MenuGroup.Toolbars;
            if (toolbars == null || tnColl == null)
                return;


            CUIToolbarsNode toolbarsNode = new CUIToolbarsNode(toolbars, cui);
            tnColl.Add(toolbarsNode);
            toolbarsNode.PopulateChildNodes();
        }

        private void PopulateToolPanels(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // Skipped when there is no panel set or it holds zero panels, so no empty panels node
            // appears.
            if ((cui.MenuGroup.DashboardPanelSet == null) || (tnColl == null) || (cui.MenuGroup.DashboardPanelSet.Panels.Count == 0))
                return;

            CUIPanelsNode panelsNode = new CUIPanelsNode(cui.MenuGroup.DashboardPanelSet.Panels, cui);
            tnColl.Add(panelsNode);
            panelsNode.PopulateChildNodes();
        }

        private void PopulateQuickAccessToolbar(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            QuickAccessToolbarCollection qats = cui.MenuGroup.QuickAccessToolbars;
            if (qats == null || tnColl == null)
                return;


            CUIQATToolbarsNode qatToolbarsNode = new CUIQATToolbarsNode(qats, cui);
            tnColl.Add(qatToolbarsNode);
            qatToolbarsNode.PopulateChildNodes();
        }

        private void PopulateRibbon(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // Without a ribbon root no ribbon node is added; the root ribbon node reads the ribbon
            // from the file itself.
            if ((cui.MenuGroup.RibbonRoot == null) || (tnColl == null))
                return;

            CUIRootRibbonNode ribbonTop = new CUIRootRibbonNode(cui);
            tnColl.Add(ribbonTop);
            ribbonTop.PopulateChildNodes();
        }

        private void populateDoubleClickActions(TreeNodeCollection tnColl, CustomizationSection cui)
        {
            // Added unconditionally, even when the file has no double-click actions defined.
            CUIDoubleClickActionsNode dblClkActionsNode = new CUIDoubleClickActionsNode(cui.MenuGroup.DoubleClickActions, cui);
            tnColl.Add(dblClkActionsNode);
            dblClkActionsNode.PopulateChildNodes();
        }


        internal void expandTopLevelNodes()
        {
            // Expands only the root nodes. Their children stay collapsed unless expanded
            // elsewhere, for example the workspaces node, which is expanded when it is created.
            foreach (TreeNode tn in this.treeView.Nodes)
            {

                tn.Expand();

            }
        }


        internal void treeViewControl_ShowEmptyRibbonTabSelectorChanged(object sender, MenuItemToggledArgs e)
        {



            // Reacts only when the toggled item's name matches the localized "show only items in
            // use" text exactly (ordinal comparison); any other toggle is ignored.
            if (String.Compare(e.MenuItemName, LocalResources.GetString(
                "CM_OnlyShowItemsInUse"), StringComparison.Ordinal) == 0)
            {
                CUITreeNode ribbonContextualTabStatesNode = this.FindTreeNode(LocalResources.GetString(
                    "TV_RibbonContextualTabStates")) as CUITreeNode;

                if (ribbonContextualTabStatesNode != null)
                {

                    // Clears first so that PopulateChildNodes rebuilds the contextual tab states
                    // under the new setting without leaving duplicate children.
                    ribbonContextualTabStatesNode.Nodes.Clear();

                    ribbonContextualTabStatesNode.PopulateChildNodes();
                }

            }



        }

        /// <summary>
        /// AllFiles means main plus enterprise file, MainFile means main file only, EnterpriseFile
        /// means enterprise file only, and Partial means one standalone file under its own node.
        /// </summary>
        private enum PopulateMode { AllFiles, MainFile, EnterpriseFile, Partial };

    }


    // event argument classes

    public class TVCItemSelectedArgs : EventArgs
    {
        private ArrayList mCuiTreeNodes;

        public TVCItemSelectedArgs(ArrayList cuiTreeNodes)
        {
            // Stores the list it is given without copying it, so changes the caller makes to that
            // list show through TreeNodes.
            mCuiTreeNodes = cuiTreeNodes;
        }

        public ArrayList TreeNodes
        {
            get { return mCuiTreeNodes; }
        }
    } // class TVCItemSelectedArgs

    public class MenuItemToggledArgs : EventArgs
    {
        /// <summary>
        /// Carries the toggled menu item's name and its new state; the name is matched against
        /// localized strings in the handler above.
        /// </summary>
        public MenuItemToggledArgs(string itemName, Boolean newValue)
        {

            this.MenuItemName = itemName;
            this.NewVlaue = newValue;
        }

        public string MenuItemName { get; private set; }

        public Boolean NewVlaue { get; private set; }
    }

} // namespace Autodesk.AutoCAD.Customization
