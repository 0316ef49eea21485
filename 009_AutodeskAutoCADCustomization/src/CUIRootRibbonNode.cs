/*
 * Builds the ribbon part of a customization tree view. A root node creates three child containers,
 * for tab sources, panel sources and contextual tab states, and each child is bound through its
 * Tag to a collection under the customization section's ribbon root. Drops are handled by
 * OnCloneNode overrides: the root forwards to the child whose type matches the source node's
 * parent, a tab-selector node inserts tab ids into its selector, and the panels node copies panel
 * sources or converts toolbars and dashboard panels into new ribbon panel sources. Reordering
 * edits the underlying collection first and then rebuilds the child nodes from it. While mLazyLoad
 * is set, PopulateChildNodes only calls createLazyNode instead of building children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Internal;
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Top node of the ribbon subtree; it keeps its own reference to the customization section so
    /// it can reach the menu group's ribbon root when it builds its children.
    /// </summary>
    internal class CUIRootRibbonNode : CUIRibbonContainerTreeNode
    {
        /// <summary>
        /// Read by PopulateChildNodes and nowhere else in this class; a null value makes population
        /// stop after the lazy check.
        /// </summary>
        private CustomizationSection cuiFile;

        public CUIRootRibbonNode(CustomizationSection cui)
            : base(cui, null, NodeTypes.RibbonRoot, TreeNodeImageIndex.RibbonRoot, "TV_RibbonRoot", true)
        {
            cuiFile = cui;
            // Starting lazy means the first PopulateChildNodes call only adds a placeholder, so
            // the three ribbon collections are not walked until the flag is cleared.
            mLazyLoad = true;
        }

        /// <summary>
        /// Children are created in a fixed order (tabs, panels, contextual states) and each one is
        /// attached to Nodes before its own PopulateChildNodes runs, so it already has a parent
        /// while it fills itself.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            if (mLazyLoad)
            {
                createLazyNode();
                return;
            }

            if (cuiFile == null)
                return;

            // Each child container receives one collection of the same ribbon root; the node keeps
            // it in its Tag, which the typed properties of the child classes read back.
            CUIRootRibbonTabsNode tabsNode = new CUIRootRibbonTabsNode(cuiFile.MenuGroup.RibbonRoot.RibbonTabSources, cuiFile);
            CUIRootRibbonPanelsNode panelsNode = new CUIRootRibbonPanelsNode(cuiFile.MenuGroup.RibbonRoot.RibbonPanelSources, cuiFile);
            CUIRibbonContextualTabStatesNode statesNode = new CUIRibbonContextualTabStatesNode(cuiFile.MenuGroup.RibbonRoot.RibbonTabSelectors, cuiFile);

            this.Nodes.Add(tabsNode);
            this.Nodes.Add(panelsNode);
            this.Nodes.Add(statesNode);

            tabsNode.PopulateChildNodes();
            panelsNode.PopulateChildNodes();
            statesNode.PopulateChildNodes();
        }

        /// <summary>
        /// Routes a drop to the child container whose runtime type equals the type of the source
        /// node's parent. For example, a panel source dragged out of another tree's panels node is
        /// handled by this root's CUIRootRibbonPanelsNode. The source node must have a parent. The
        /// result is null when no child matches.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
             foreach (CUITreeNode node in this.Nodes)
             {
                 if (sourceNode.Parent.GetType() == node.GetType())
                 {
                     return node.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
                 }
             }
            return null;
        }

        #region static variables
        /// <summary>
        /// Drop rules for the root: panel source and tab source nodes are accepted as children, and
        /// they end up in the matching child container through OnCloneNode.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] {
                new DropPlayloadType(typeof(CUIRibbonPanelSourceNode), AllowedDropType.Child),
                new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Child),
            };
        #endregion
    }

    /// <summary>
    /// Lists contextual tab states. It adds one child for each rule of the contextual tab evaluator
    /// and pairs that rule with the tab selector in the collection whose Rule equals the rule's
    /// Uid.
    /// </summary>
    internal class CUIRibbonContextualTabStatesNode : CUIRibbonContainerTreeNode
    {
        public CUIRibbonContextualTabStatesNode(RibbonTabSelectorCollection tabSelector, CustomizationSection cui)
            : base(cui, tabSelector, NodeTypes.RibbonContextualTabStates, TreeNodeImageIndex.RibbonContextualTabStates, "TV_RibbonContextualTabStates", true)
        {
            // Lazy like the root, so only a placeholder exists until PopulateChildNodesWorker
            // runs.
            mLazyLoad = true;
        }
        internal RibbonTabSelectorCollection TabSelectors
        {
            // The cast yields null when the Tag is not a RibbonTabSelectorCollection.
            get { return Tag as RibbonTabSelectorCollection; }
        }

        internal override void PopulateChildNodes()
        {
            if (mLazyLoad)
            {
                createLazyNode();
                return;
            }

            PopulateChildNodesWorker();
        }
            
        /// <summary>
        /// Without an evaluator no children are added. Tree order follows the evaluator's rule
        /// order, not the order of the selector collection.
        /// </summary>
        internal void PopulateChildNodesWorker()
        {

            if(Internal.Windows.RibbonContent.ContextualTabEvaluator == null)
                return;

            // One shared setting decides whether rules without any tabs are shown; the context
            // menu below toggles it.
            bool showEmptyTabStates = MainForm.ShowEmptyRibbonTabSelector;
            Dictionary<string, RibbonTabSelector> currentDictionary = null;
            // With an empty collection the dictionary stays null, so every rule takes the
            // no-selector branch below.
            if (TabSelectors.Count > 0)
            {
                currentDictionary = new Dictionary<string, RibbonTabSelector>();
                foreach(RibbonTabSelector tabselect in TabSelectors)
                { 
                    string[] tabIDS = tabselect.Tabs;
                    // With the setting off, a selector whose Tabs is null or empty is left out of
                    // the dictionary, so its rule is skipped below exactly as if no selector
                    // existed. Dictionary.Add throws if two selectors share the same Rule string.
                    if (showEmptyTabStates || (tabIDS != null && tabIDS.Length > 0))
                        currentDictionary.Add(tabselect.Rule, tabselect);
                }
            }

            foreach (Ribbon.Rule rule in Internal.Windows.RibbonContent.ContextualTabEvaluator.Rules)
            {
                RibbonTabSelector ts = null;
                if (currentDictionary != null)
                    currentDictionary.TryGetValue(rule.Uid, out ts);
                // A rule with no usable selector is skipped unless empty states are shown.
                if (ts == null)
                {
                    if (!showEmptyTabStates) //Otherwise add an empty tab selector to display
                        continue;
                    // For a shown empty state, a new selector keyed by the rule Uid is added to
                    // the real collection, so tabs dropped on that node are stored with the rest
                    // of the selectors.
                    ts = new RibbonTabSelector();
                    ts.Rule = rule.Uid;
                    TabSelectors.Add(ts);
                }
                // The node is labelled with the rule's display name; the Uid only serves as the
                // lookup key.
                CUIRibbonTabSelectorNode tsNode = new CUIRibbonTabSelectorNode(rule.DisplayName, ts, CUIFile);
                this.Nodes.Add(tsNode);
                tsNode.PopulateChildNodes();
            }
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            // The item is checked when empty tab states are hidden, which is the inverse of
            // ShowEmptyRibbonTabSelector.
            ToolStripMenuItem menuItem = new ToolStripMenuItem(LocalResources.GetString("CM_OnlyShowItemsInUse"), null, new EventHandler(cm_OnlyShowItemsInUse_Click));
            menuItem.Enabled = this.IsEditEnable;
            menuItem.Checked = !MainForm.ShowEmptyRibbonTabSelector;
            cm.Items.Add(menuItem);
        }

        /// <summary>
        /// Finds the TreeViewControl two parents above the TreeView, in either a customize view or
        /// a transfer view; with any other host the click has no effect.
        /// </summary>
        protected void cm_OnlyShowItemsInUse_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                TreeViewControl tvControl = null; ;
                if (TreeView.Parent.Parent is CustomizeTreeView)
                {
                    tvControl = (TreeView.Parent.Parent as CustomizeTreeView).TreeViewControl;
                }
                else if (TreeView.Parent.Parent is TransferTreeView)
                {
                    tvControl = (TreeView.Parent.Parent as TransferTreeView).TreeViewControl;
                }
                if (tvControl == null)
                    return;

                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                // Checked is read as it was when the menu opened, which is the inverse of the
                // setting, so this assignment flips it. If the setting was true, the item was
                // unchecked and the setting becomes false.
                MainForm.ShowEmptyRibbonTabSelector = menuItem.Checked;
                // Other listeners learn of the toggle through this event, which carries the item
                // text and its new checked state.
                tvControl.FireMenuItemToggledEvent(new MenuItemToggledArgs(menuItem.Text, menuItem.Checked));
            }
        }
    }

    /// <summary>
    /// One contextual tab state. Its children are tab nodes for the ids in the selector's Tabs, in
    /// that order.
    /// </summary>
    internal class CUIRibbonTabSelectorNode : CUIRibbonContainerTreeNode
    {

        /// <summary>
        /// The label passed in is the rule's display name and is set directly, because UpdateLabel
        /// below is left empty so that nothing replaces it.
        /// </summary>
        public CUIRibbonTabSelectorNode(string text, RibbonTabSelector ps, CustomizationSection cuiFile)
            : base(cuiFile, ps, NodeTypes.RibbonTab, TreeNodeImageIndex.RibbonTabSelector, null, false)
        {
            this.Text = text;
        }

        internal RibbonTabSelector TabSelector
        {
            get { return Tag as RibbonTabSelector; }
        }

        internal override void UpdateLabel()
        {
        }
        internal override void PopulateChildNodes()
        {
            // Each id is resolved against this file's ribbon root to get the tab source that the
            // child node wraps.
            foreach (string tabId in TabSelector.Tabs)
            {
                RibbonTabSource ts = CUIFile.MenuGroup.RibbonRoot.FindTab(tabId);
                if (ts == null)
                    return;
                CUIRibbonTabNode tsNode = new CUIRibbonTabNode(ts, CUIFile);
                this.Nodes.Add(tsNode);
            }
        }

        /// <summary>
        /// Handles only single-item moves in which the dragged item is a RibbonTabSource and the
        /// target is a tab node; anything else returns Nodes unchanged. The moved tab is placed
        /// before the target tab.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            if (nodes.Count != 1)
                return Nodes;

            RibbonTabSource tab = nodes[0] as RibbonTabSource;
            CUIRibbonTabNode tabNode = insertionNode as CUIRibbonTabNode;
            if (tab != null && tabNode != null)
            {
                string tabID = tab.ElementID;
                if (TabSelector.Contains(tabID))
                {
                    // The id is removed first so that Insert places it before the target tab. If
                    // Insert fails, the id is put back where it was.
                    string[] oldTabs = TabSelector.Tabs;
                    int oldIndex = Array.IndexOf(oldTabs, tabID);
                    // Worked example: with Tabs [A,B,C], moving B gives oldIndex 1 and nextId C,
                    // so a failed Insert puts B back before C and restores [A,B,C]. Moving C gives
                    // nextId null, so Append restores it at the end.
                    string nextId = (oldIndex >= 0 && oldIndex + 1 < oldTabs.Length) ? oldTabs[oldIndex + 1] : null;
                    TabSelector.Remove(tabID);
                    if (TabSelector.Insert(tabID, tabNode.TabSource.ElementID))
                    {
                        // Only a successful move rebuilds the child nodes and marks the selector
                        // modified; the fallback branches restore the data without doing either.
                        rePopulateChildNodes();
                        TabSelector.SetIsModified();
                    }
                    else if (nextId == null || !TabSelector.Insert(tabID, nextId))
                    {
                        TabSelector.Append(tabID);
                    }
                }
            }
            return Nodes;
        }

        /// <summary>
        /// Accepts only tab source nodes and adds the tab's id to this selector. It returns the tab
        /// source on success and null on a rejected or duplicate drop.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            
            // Reference comparison of the two customization sections.
            bool inSameCUI = this.CUIFile == sourceNode.CUIFile;
            CUIRibbonTabSourceNode tabSourceNode = sourceNode as CUIRibbonTabSourceNode;
            if (tabSourceNode == null)
                return null;
            RibbonTabSource tabSource = tabSourceNode.TabSource;
            if (tabSource == null)
                return null;

            if (!inSameCUI)
            {
                //clone the RibbonTab and its children, since they are not valid in this CUIFile
                RibbonTabSource newTabSource = new RibbonTabSource(CUIFile.MenuGroup.RibbonRoot);
                // The copy is owned by this file's ribbon root, and its element id is what the
                // selector stores from here on.
                newTabSource.CopyFrom(tabSource);
                tabSource = newTabSource;

                CUIFile.MenuGroup.RibbonRoot.RibbonTabSources.Add(tabSource);
            }


            // A tab can appear only once in a selector.
            if (TabSelector.Contains(tabSource.ElementID))
                return null;


            // Dropping onto a tab node inserts the new id before that tab; dropping anywhere else
            // appends it at the end.
            if (nodeOver is CUIRibbonTabNode)
            {
                CUIRibbonTabNode overNode = nodeOver as CUIRibbonTabNode;
                string overId = overNode.TabSource.ElementID;
                if (!TabSelector.Insert(tabSource.ElementID, overNode.TabSource.ElementID))
                    return null;
            }
            else
            {
                if(!TabSelector.Append(tabSource.ElementID))
                    return null;
            }
            TabSelector.SetIsModified();

            // A drop inside the same file only needs this node rebuilt.
            if (inSameCUI)
            {
                this.rePopulateChildNodes();
            }
            else
            {
                //Need to recreate the entire tree, every piece of data has been cloned
                MultiSelectTreeview m_MSTreeview = MSTreeView;
                RibbonTabSelector selectRTS = TabSelector;
                CUIContainerTreeNode CUItsNode = Parent.Parent as CUIContainerTreeNode;
                CUItsNode.rePopulateChildNodes();

                TreeNode foundNode = m_MSTreeview.FindTreeNodeTag(selectRTS);
                if (foundNode != null)
                {
                    foundNode.Expand();
                    m_MSTreeview.SelectedNode = foundNode;
                }
            }

            // For a drop from another file, this is the new copy and not the dragged tab.
            return tabSource;
        }


        #region static variables
        /// <summary>
        /// Only tab source nodes can be dropped onto a tab state.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] {
                new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Child),
                };
        #endregion

    }

    /// <summary>
    /// Container for all ribbon panel sources. It also turns toolbars and dashboard panels into
    /// panel sources when they are dropped onto it.
    /// </summary>
    internal class CUIRootRibbonPanelsNode : CUIRibbonContainerTreeNode
    {
        public CUIRootRibbonPanelsNode(RibbonPanelSourceCollection panelSources, CustomizationSection cuiFile)
            : base(cuiFile, panelSources, NodeTypes.RibbonPanels, TreeNodeImageIndex.RibbonPanel, "TV_RibbonPanels", true)
        {

        }

        internal RibbonPanelSourceCollection PanelSources
        {
            // The cast yields null when the Tag is not a RibbonPanelSourceCollection;
            // PopulateChildNodesWorker stops early in that case.
            get { return Tag as RibbonPanelSourceCollection; }
        }

        internal void PopulateChildNodesWorker()
        {
            if (PanelSources == null)
                return;

            // Panels flagged as hidden in the editor get no node.
            foreach (RibbonPanelSource ps in PanelSources)
            {
                if (ps.IsHiddenInEditor)
                    continue;
                CUIRibbonPanelSourceNode panelNode = new CUIRibbonPanelSourceNode(ps, mCUIFile);
                // The label falls back from Name to Text to a localized default, so a panel with
                // neither still shows a caption.
                if (!string.IsNullOrEmpty(ps.Name))
                    panelNode.Text = ps.Name;
                else if (!string.IsNullOrEmpty(ps.Text))
                    panelNode.Text = ps.Text;
                else
                    panelNode.Text = LocalResources.GetString("TV_Panel");
                
                // The panel's own children are built before the panel node is attached here.
                panelNode.PopulateChildNodes();
                this.Nodes.Add(panelNode);
            }
        }

        internal override void PopulateChildNodes()
        {
            if (mLazyLoad)
            {
                createLazyNode();
                return;
            }
            PopulateChildNodesWorker();
        }

        public TreeNodeCollection RibbonPanelSources
        {
            // Returns the tree nodes, not the panel source data collection.
            get { return this.Nodes; }
        }
        #region Clones
        /// <summary>
        /// Converts one toolbar or dashboard item into a ribbon item under parent. A separator
        /// becomes a RibbonSeparator, a button with a macro becomes a command button named after
        /// the button, a flyout becomes a split button filled from the referenced toolbar or tool
        /// panel, and a control becomes a RibbonControl. A button without a macro, or any other
        /// item type, returns null, and callers skip it.
        /// </summary>
        internal RibbonItem CloneToolbarOrDashBoardItem(ToolbarItemBase tib, RibbonItem parent, bool bFromToolbar)
        {
            RibbonItem ribItem = null;
            if (tib is ToolbarButton)
            {
                ToolbarButton toolbarButton = (ToolbarButton)tib;
                if (toolbarButton.IsSeparator)
                {
                    ribItem = new RibbonSeparator(parent);
                    ribItem.Text = "--";
                }
                else if (toolbarButton.MenuMacroReference != null && toolbarButton.MenuMacroReference.macro != null)
                {
                    RibbonCommandButton rcb = new RibbonCommandButton(parent);
                    rcb.CopyFrom(toolbarButton.MenuMacroReference.macro);
                    rcb.Text = toolbarButton.Name;
                    ribItem = rcb;
                }
            }
            else if(tib is ToolbarFlyout) 
            {
                ToolbarFlyout tif = tib as ToolbarFlyout;
                RibbonSplitButton rsb = new RibbonSplitButton(parent);
                rsb.Text = tif.FlyoutName; //This is required for RibbonSplitButtons, Text on split button isn't useful, FlyoutName is;
                if (bFromToolbar)
                {
                    // The alias is looked up in this file first and then in the main customization
                    // file.
                    Toolbar childToolbar = mCUIFile.MenuGroup.Toolbars.FindToolbarWithAlias(tif.ToolbarReference);
                    if (childToolbar == null)
                        childToolbar = Document.MainCuiFile.MenuGroup.Toolbars.FindToolbarWithAlias(tif.ToolbarReference);
                    RibbonItem ribItemChild = null;
                    if (childToolbar != null)
                    {

                        foreach (ToolbarItemBase childTIB in childToolbar.ToolbarItems)
                        {
                            // Recursing with true means children are always cloned as toolbar
                            // items, so a flyout inside the child resolves against toolbars. A
                            // null child from a macro-less button is skipped.
                            ribItemChild = CloneToolbarOrDashBoardItem(childTIB, rsb, true);
                            if (ribItemChild == null)
                                continue;
                            rsb.Items.Add(ribItemChild);

                            //Pick the first small and large image, then finish
                            if (rsb.SmallImage == null && rsb.LargeImage == null)
                            {
                                RibbonCommandButton rcb = ribItemChild as RibbonCommandButton;
                                if (rcb != null)
                                {
                                    MenuMacro mm = rcb.MenuMacroReference;
                                    if (mm != null)
                                    {
                                        rsb.LargeImage = mm.macro.LargeImage;
                                        rsb.SmallImage = mm.macro.SmallImage;
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // Dashboard flyouts reference tool panels instead of toolbars. The tool panel
                    // is read through its toolbar items, and its children are converted with
                    // bFromToolbar true, so deeper flyouts resolve against toolbars.
                    ToolPanel childToolPanel = mCUIFile.MenuGroup.ToolPanels.FindToolPanelWithAlias(tif.ToolbarReference);
                    if (childToolPanel == null)
                        childToolPanel = Document.MainCuiFile.MenuGroup.ToolPanels.FindToolPanelWithAlias(tif.ToolbarReference);
                    RibbonItem ribItemChild = null;
                    if (childToolPanel != null)
                    {
                        foreach (ToolbarItemBase childTIB in ((Toolbar)childToolPanel).ToolbarItems)
                        {
                            ribItemChild = CloneToolbarOrDashBoardItem(childTIB, rsb, true);
                            if (ribItemChild == null)
                                continue;
                            rsb.Items.Add(ribItemChild);

                            //Pick the first small and large image, then finish
                            if (rsb.SmallImage == null && rsb.LargeImage == null)
                            {
                                RibbonCommandButton rcb = ribItemChild as RibbonCommandButton;
                                if (rcb != null)
                                {
                                    MenuMacro mm = rcb.MenuMacroReference;
                                    if (mm != null)
                                    {
                                        rsb.LargeImage = mm.macro.LargeImage;
                                        rsb.SmallImage = mm.macro.SmallImage;
                                    }
                                }

                            }
                        }
                    }

                }
                ribItem = rsb; 
            }
            else if (tib is ToolbarControl)
            {
                ToolbarControl tctrl = tib as ToolbarControl;
                RibbonControl rctrl = new RibbonControl(parent);
                // Text and Id come from the same lookup of the control type, so both hold the same
                // string.
                rctrl.Text = CommandList.GetStringForControlType(tctrl.ControlType);
                rctrl.Id = CommandList.GetStringForControlType(tctrl.ControlType);
                ribItem = rctrl;
            }
            return ribItem;
        }

        /// <summary>
        /// Builds a two-row ribbon panel from a dropped toolbar node. The panel is added to
        /// RibbonPanelSources before its rows are filled. It returns null only when the user
        /// declines the nested-flyout dialog.
        /// </summary>
        internal RibbonPanelSource CloneFromToolbar(CUITreeNode sourceNode)
        {
            CUIToolbarNode tNode = sourceNode as CUIToolbarNode;
            Toolbar t = tNode.Tag as Toolbar;
            RibbonItem ribItem = null;
            bool hasNestedToolbars = false;

            //Check to see if there are any nested toolbars, can't allow that
            foreach (ToolbarItemBase tib in tNode.Toolbar.ToolbarItems)
            {
                if (tib is ToolbarFlyout)
                {
                    ToolbarFlyout tif = tib as ToolbarFlyout;
                    Toolbar childToolbar = mCUIFile.MenuGroup.Toolbars.FindToolbarWithAlias(tif.ToolbarReference);
                    if (childToolbar == null)
                        childToolbar = Document.MainCuiFile.MenuGroup.Toolbars.FindToolbarWithAlias(tif.ToolbarReference);
                    if (childToolbar == null)
                        continue;
                    foreach (ToolbarItemBase childTib in childToolbar.ToolbarItems)
                    {
                        if (childTib is ToolbarFlyout)
                        {
                            hasNestedToolbars = true;
                            // This break leaves only the inner loop; the outer loop keeps running,
                            // but the flag stays set.
                            break;
                        }
                    }
                }
            }
            if (hasNestedToolbars)
            {
                Autodesk.Windows.TaskDialog taskDialog = Autodesk.Windows.TaskDialog.CreateFromFile(AcadTaskDialogs.Source(), "CUI.CannotCopyNestedToolbarFlyouts", null);
                int result = 1001;
                // Any dialog result other than 1001 returns null before anything is added to the
                // file.
                if (taskDialog.Show(MainForm.mainTab.Handle) != result)
                {
                    return null;
                }
            }


            RibbonPanelSource ps = new RibbonPanelSource(CUIFile.MenuGroup.RibbonRoot);
            ps.Text = ps.Name = t.Name;
            CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources.Add(ps);

            int numItems = tNode.Toolbar.ToolbarItems.Count;
            // Worked example: 7 items give topRowItems (7+1)/2 = 4, so row 0 takes items 0 to 3
            // and row 1 takes items 4 to 6. With 1 item, the second row is empty but is still
            // added.
            int topRowItems = ((numItems + 1) / 2);
            int i = 0;
            for (int row = 0, pItems = topRowItems; row < 2; row++)
            {
                if (row == 1)
                    pItems = numItems;
                RibbonRow rr = new RibbonRow(ps);
                // i is shared across both rows, so row 1 starts where row 0 stopped.
                for (; i < pItems; i++)
                {
                    ToolbarItemBase tib = tNode.Toolbar.ToolbarItems[i];
                    
                    ribItem = CloneToolbarOrDashBoardItem(tib, rr, true);
                    if (ribItem != null)
                    {
                        rr.Items.Add(ribItem);
                    }
                }//end for(panel items)
                ps.Items.Add(rr);
            }//end for(rows)
            // A panel break is added after the two rows.
            RibbonPanelBreak pb = new RibbonPanelBreak(ps);
            ps.Items.Add(pb);
            return ps;          
        }

        /// <summary>
        /// Builds a ribbon panel from a dashboard panel node: the upper tool panel's rows, then a
        /// panel break, then the lower tool panel's rows. The panel break is added even when there
        /// is no upper tool panel.
        /// </summary>
        internal RibbonPanelSource CloneFromDashboard(CUITreeNode sourceNode)
        {
            CUIPanelNode cNode = sourceNode as CUIPanelNode;
            Panel p = cNode.Tag as Panel;
            RibbonItem ribItem = null;
            RibbonPanelSource ps = new RibbonPanelSource(CUIFile.MenuGroup.RibbonRoot);
            ps.Text = ps.Name = p.Name;
            CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources.Add(ps);


            RibbonPanelBreak pb;
            //Upper Toolpanel
            if (cNode.Panel.UpperToolPanel != null)
            {
                int upperRows = cNode.Panel.UpperToolPanel.Rows;
                int upperButtons = cNode.Panel.UpperToolPanel.ToolbarItems.Count;
                int i = 0;
                // The row count comes from the tool panel's Rows. Each row takes items until a
                // row-break button appears. When items run out early, the remaining rows are added
                // empty; items left after the last row are not copied.
                for (int row = 0; row < upperRows; row++)
                {
                    RibbonRow rr = new RibbonRow(ps);
                    for (; i < upperButtons; i++)
                    {
                        ToolbarItemBase tib = cNode.Panel.UpperToolPanel.ToolbarItems[i];
                        if (tib is ToolbarButton && ((ToolbarButton)tib).IsRowBreak)
                        {
                            // The increment is needed because break skips the loop's own i++.
                            // Without it the next row would start on the row break and end at
                            // once. Example: items [A,B,break,C] with Rows 2 give row 0 = A,B,
                            // then i becomes 3 and row 1 = C.
                            i++;
                            break;
                        }
                        // false makes a top-level flyout resolve against tool panels rather than
                        // toolbars.
                        ribItem = CloneToolbarOrDashBoardItem(tib, rr, false);
                        if (ribItem != null)
                        {
                            rr.Items.Add(ribItem);
                        }
                    }//end for(panel items)
                    ps.Items.Add(rr);
                }//end for(rows)
            }
            pb = new RibbonPanelBreak(ps);
            ps.Items.Add(pb);
            
            //Lower Tool Panel
            if (cNode.Panel.LowerToolPanel != null)
            {
                int lowerRows = cNode.Panel.LowerToolPanel.Rows;
                int lowerButtons = cNode.Panel.LowerToolPanel.ToolbarItems.Count;
                int i = 0;
                // Same row splitting as the upper tool panel, with its own index starting at zero.
                for (int row = 0; row < lowerRows; row++)
                {
                    RibbonRow rr = new RibbonRow(ps);
                    for (; i < lowerButtons; i++)
                    {
                        ToolbarItemBase tib = cNode.Panel.LowerToolPanel.ToolbarItems[i];
                        if (tib is ToolbarButton && ((ToolbarButton)tib).IsRowBreak)
                        {
                            i++;
                            break;
                        }
                        ribItem = CloneToolbarOrDashBoardItem(tib, rr, false);
                        if (ribItem != null)
                        {
                            rr.Items.Add(ribItem);
                        }
                    }//end for(panel items)
                    ps.Items.Add(rr);
                }//end for(rows)
            }
            
            return ps;
        }

        /// <summary>
        /// Handles three kinds of dropped node: ribbon panel sources, toolbars and dashboard
        /// panels. Every path that does not throw marks the file's ribbon panel sources as
        /// modified, even when the result is null.
        /// </summary>
        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
            MultiSelectTreeview.NodeOverMode noMode,
            ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            RibbonPanelSource clonedPanel = null;
            if (sourceNode is CUIRibbonPanelSourceNode)
            {
                RibbonPanelSource sourcePanelSource = (sourceNode as CUIRibbonPanelSourceNode).PanelSource;
                string source = null;

                RibbonPanelSourceCollection toPanelSources = mCUIFile.MenuGroup.RibbonRoot.RibbonPanelSources;

                //Check to see if panel with that name already exists
                //We are going to check against Text because that it how the panels are represented in the ribbon
                if (!toPanelSources.IsTextFree(sourcePanelSource.Text))
                {

                    // Skip aborts the whole drop by throwing instead of returning.
                    if (cAction == ContainerCloneAction.Skip)
                    {
                        throw new DuplicateContainerException(source);
                    }
                    else if (cAction == ContainerCloneAction.Copy)
                    {
                        int i = 0;
                        string copyPanel = LocalAPIResources.GetString("CSTW_CopyOf") + sourceNode.Text.ToString();
                        // Worked example: for a source node labelled X, the prefixed X is tried
                        // first, then X with suffix 1, then 2, and so on, until no panel uses the
                        // name as Text.
                        while (!toPanelSources.IsTextFree(copyPanel) || toPanelSources.FindRibbonPanelWithText(copyPanel) != null)
                        {
                            i++;
                            copyPanel = LocalAPIResources.GetString("CSTW_CopyOf") + sourceNode.Text.ToString() + i.ToString();
                        }
                        clonedPanel = new RibbonPanelSource(CUIFile.MenuGroup.RibbonRoot);
                        clonedPanel.CopyFrom(sourcePanelSource);
                        clonedPanel.Name = copyPanel;
                        // Name and Text both get the unique name, so later text-based conflict
                        // checks see it.
                        clonedPanel.Text = copyPanel; //Panels are displayed by Text in the tool palette
                        CUIRibbonPanelSourceNode clonedPanelSourceNode = new CUIRibbonPanelSourceNode(clonedPanel, CUIFile);

                        CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources.Add(clonedPanel);
                        this.Nodes.Add(clonedPanelSourceNode);
                    }
                    else if (cAction == ContainerCloneAction.Override) //Replace
                    {
                        if (clonedPanel == null)
                            clonedPanel = toPanelSources.FindRibbonPanelWithText(sourceNode.Text.ToString());

                        if (clonedPanel != null)
                            clonedPanel.CopyFrom(sourcePanelSource);
                    }
                }
                else
                {
                    // Branch with no Text conflict: a plain copy is added to this file and to this
                    // node.
                    clonedPanel = new RibbonPanelSource(CUIFile.MenuGroup.RibbonRoot);
                    clonedPanel.CopyFrom(sourcePanelSource);
                    CUIRibbonPanelSourceNode clonedPanelSourceNode = new CUIRibbonPanelSourceNode(clonedPanel, CUIFile);

                    CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources.Add(clonedPanel);

                    // The localized string is used as a format string, with the panel's own text
                    // placed into it.
                    string copyTag = LocalResources.GetString("TV_CopyOf");

                    //Copy of system behavior, if you are copying from CAD to a customization,
                    //It shouldn't have "Copy of" appended.
                    //If you are copying within the same customization, it should
                    if(sourceNode.CUIFile == this.CUIFile)
                    {
                        clonedPanel.Text = String.Format(copyTag, clonedPanel.Text);
                        if (!String.IsNullOrEmpty(clonedPanel.Name))
                            clonedPanel.Name = String.Format(copyTag, clonedPanel.Name);
                        else
                            clonedPanel.Name = clonedPanel.Text;
                    }

                    // The node is labelled with Name, which a copy from another file keeps
                    // unchanged from the source.
                    clonedPanelSourceNode.Text = clonedPanel.Name;

                    this.Nodes.Add(clonedPanelSourceNode);
                }
            }
            else if (sourceNode is CUIToolbarNode)
            {
                // A null result means the nested-flyout dialog was declined, and no node is added.
                clonedPanel = this.CloneFromToolbar(sourceNode);
                if (clonedPanel != null)
                {
                    CUIRibbonPanelSourceNode clonedPanelSourceNode = new CUIRibbonPanelSourceNode(clonedPanel, CUIFile);
                    this.Nodes.Add(clonedPanelSourceNode);
                }
            }
            else if (sourceNode is CUIPanelNode)
            {
                CustomizationSection sourceCUIFile = sourceNode.CUIFile;

                clonedPanel = this.CloneFromDashboard(sourceNode);
                if (clonedPanel != null)
                {
                    CUIRibbonPanelSourceNode clonedPanelSourceNode = new CUIRibbonPanelSourceNode(clonedPanel, CUIFile);
                    this.Nodes.Add(clonedPanelSourceNode);
                }
            }
            CUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.RibbonPanelSource);
            return clonedPanel;
        }

        /// <summary>
        /// The data collection is reordered first, the child nodes are rebuilt from it so that tree
        /// and data agree, and then the panel sources are marked modified.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            ReOrderingNodes(PanelSources, nodes, insertionNode, insertAfter);
            rePopulateChildNodes();
            CUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.RibbonPanelSource);

            return Nodes;
        }
        #endregion clones

        /// <summary>
        /// Adds a separator, a New Panel edit item, and the duplicate, copy and paste items.
        /// </summary>
        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            addMenuItemSeparator(cm);
            addEditMenuItem(cm, "CM_NewPanel", new EventHandler(cm_NewRibbonPanel_Click));

            addContextMenuDuplicateCopyPaste(cm);
        }



        #region static variables
        /// <summary>
        /// Panel source nodes and toolbar nodes are accepted as children; OnCloneNode converts
        /// toolbars into new panels.
        /// </summary>
        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] {
                new DropPlayloadType(typeof(CUIRibbonPanelSourceNode), AllowedDropType.Child),
                new DropPlayloadType(typeof(CUIToolbarNode), AllowedDropType.Child),
            };
        #endregion

    }
}
