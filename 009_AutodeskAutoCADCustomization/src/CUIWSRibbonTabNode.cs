/*
 * Shows one tab reference in a workspace. When constructed, it finds the referenced
 * RibbonTabSource across all loaded customization sections. If the reference lists no panels, the
 * children mirror the tab source's own panel references. Otherwise there is one
 * CUIWSRibbonPanelNode per workspace panel, with the panel's name resolved here. Reordering and
 * removal edit the workspace data, raise the workspace's modified event, and mark the CUI's
 * workspaces as modified.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIWSRibbonTabNode : CUIRibbonContainerTreeNode
    {
        public CUIWSRibbonTabNode(WSRibbonTabSourceReference workspaceTabSourceReference, CustomizationSection cuiFile)
             :
            base(cuiFile, workspaceTabSourceReference, NodeTypes.RibbonTab, TreeNodeImageIndex.RibbonTab, null, false)
        {
            // The resolved tab is stored on the reference before UpdateLabel and
            // PopulateChildNodes read it. It may be null.
            WorkspaceTabSourceReference.TabSource = WorkspaceTabSourceReference.FindTabSource(MainForm.GetCustomizationSections());

            UpdateLabel();
        }

        internal WSRibbonTabSourceReference WorkspaceTabSourceReference
        {
            get
            {
                return Tag as WSRibbonTabSourceReference;
            }
        }

        internal override void PopulateChildNodes()
        {
            if (WorkspaceTabSourceReference == null)
                return;

            // Fetched once and reused for every panel lookup.
            var cuiFiles = MainForm.GetCustomizationSections();

            // Check if the panel references are present... If so, we can directly populate them
            if ( WorkspaceTabSourceReference.Panels.Count == 0)
            {
                // create CUIRibbonPanelSourceReferenceNode nodes for each panel within tab
                if (WorkspaceTabSourceReference.TabSource != null)
                {
                    // With no workspace panel list, the children come from the tab's own items. If
                    // the tab source did not resolve, no children are created.
                    foreach (RibbonPanelSourceReference panelRef in WorkspaceTabSourceReference.TabSource.Items)
                    {
                        CUIRibbonPanelSourceReferenceNode node = new CUIRibbonPanelSourceReferenceNode(panelRef, mCUIFile);
                        this.Nodes.Add(node);
                    }
                }
            }
            else
            {
                foreach (WSRibbonPanelSourceReference panelRef in WorkspaceTabSourceReference.Panels)
                {
                    // A PanelId with no menu-group part is treated as belonging to the tab's menu
                    // group.
                    var panelRefCUI = RibbonUtil.ExtractMenuGroupName(panelRef.PanelId);
                    if( string.IsNullOrEmpty(panelRefCUI) && WorkspaceTabSourceReference.TabSource != null )
                        panelRefCUI = WorkspaceTabSourceReference.TabSource.MenuGroup.Name;

                    RibbonPanelSource dwgPanel = null;
                    if (panelRef != null )
                    {
                        // Try within the same menugorup
                        if (!string.IsNullOrEmpty(panelRefCUI))
                        {
                            // Only the first section whose MenuGroupName matches ordinally is
                            // searched, using the id part of PanelId. The loop stops there even if
                            // the panel is not found.
                            foreach (var cuiFile in cuiFiles)
                            {
                                if ( string.Compare(cuiFile.MenuGroupName, panelRefCUI, System.StringComparison.Ordinal) == 0)
                                {
                                    dwgPanel = cuiFile.MenuGroup.RibbonRoot.FindPanel(RibbonUtil.ExtractId(panelRef.PanelId));
                                    break;
                                }
                            }
                        }
                        
                        // Otherwise the reference's own lookup across all sections is tried.
                        if( dwgPanel == null )
                            dwgPanel = panelRef.FindPanelSource(cuiFiles);
                    }

                    // An unresolved panel passes a null name, so the child shows the unresolved
                    // label.
                    string panelText = null;
                    if (dwgPanel != null)
                        panelText = string.IsNullOrEmpty(dwgPanel.Name) ? dwgPanel.Text : dwgPanel.Name;

                    // The reference becomes the child's Tag and the resolved name its label text.
                    CUIWSRibbonPanelNode node = new CUIWSRibbonPanelNode(panelRef, mCUIFile, panelText);
                    this.Nodes.Add(node);
                
                }
            }
        }

        internal override void UpdateLabel()
        {
            if (WorkspaceTabSourceReference == null)
                return;

            if (WorkspaceTabSourceReference.TabSource == null)
                return ;

            // Leaves the label unset when the tab did not resolve. Otherwise it prefers Name over
            // Text.
            Text = Util.ReplaceNewLineWithSpace(!string.IsNullOrEmpty(WorkspaceTabSourceReference.TabSource.Name) ? WorkspaceTabSourceReference.TabSource.Name : WorkspaceTabSourceReference.TabSource.Text);
            string refMenuGroup = WorkspaceTabSourceReference.MenuGroup;

            // Adds the menu-group suffix when the reference names a menu group other than this
            // CUI's own, compared without regard to case.
            if ( !string.IsNullOrEmpty(refMenuGroup) && string.Compare(WorkspaceTabSourceReference.CustomizationSection.MenuGroup.Name, refMenuGroup, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                Text = string.Format(LocalResources.GetString("TV_MenuGroup_Suffix"), Text, refMenuGroup);
            }
        }

        internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
           // All cloning is left to the parent.
           return parentHandleCloning(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
        }

        private bool HasPanel(string sId)
        {
            // Every child is cast to CUIWSRibbonPanelNode, and PanelId is compared
            // case-sensitively.
            foreach (CUIWSRibbonPanelNode node in this.Nodes)
            {
                if (string.CompareOrdinal(node.WorkspacePanelSourceReference.PanelId, sId) == 0)
                    return true;
            }
            return false;
        }
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            // Same-type targets reorder tabs through the parent. Any other target reorders this
            // tab's workspace panel list.
            if (insertionNode.GetType() == GetType())
            {
                return parentHandleReordering(nodes, insertionNode, insertAfter);
            }

            if (WorkspaceTabSourceReference == null)
                return null;

            //insertionNode is the node ref where we are over, insertAfter relates to "NodeOverMode" == Bottom
            ReOrderingNodes(WorkspaceTabSourceReference.Panels, nodes, insertionNode, insertAfter);

            // The workspace is flagged as modified before the children are rebuilt from the
            // reordered Panels.
            FireWorkspaceModifiedEvent();

            // Repopulate.
            rePopulateChildNodes();

            return Nodes;
        }

        /// <summary>
        /// In override mode, the only entry leaves populate-workspace mode. Otherwise the menu
        /// offers only Remove.
        /// </summary>
        public override void OnShowContextMenu(Point loc)
        {
            if (MSTreeView.OverrideContextMenu)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                addMenuItem(cm, "CM_ExitPopulateWorkspace", this.cm_ExitWorkspaceMode);
                cm.Show(this.TreeView, loc);
            }
            else
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                addEditMenuItem(cm, "CM_Remove", this.cm_Remove_Click);
                cm.Show(this.TreeView, loc);
            }
        }

        protected override void cm_Remove_Click(object sender, EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
        {
            new DropPlayloadType(typeof(CUIWSRibbonTabNode), AllowedDropType.Sibling),
            new DropPlayloadType(typeof(CUIRibbonTabSourceNode), AllowedDropType.Sibling),
        };
        protected override bool OnDeleteElement()
        {
            CUIWSRibbonNode ws = Parent as CUIWSRibbonNode;
            // Without a CUIWSRibbonNode parent, the method returns true without changing any data
            // or raising events.
            if (ws == null)
                return true;

            // The parent removes this tab reference before the workspace is flagged as modified.
            ws.RemoveTab(this);
            FireWorkspaceModifiedEvent();
            return true;
        }

        /// <summary>
        /// Informs the Workspace that it has been modified
        /// </summary>
        private void FireWorkspaceModifiedEvent()
        {
            CUIWSRibbonNode ws = Parent as CUIWSRibbonNode;

            // Does nothing unless the parent is a CUIWSRibbonNode.
            if (ws == null)
                return;

            // The workspace's event fires only if it exists. Once the parent check passes, the CUI
            // is marked as having modified workspaces either way.
            Workspace workspace = ws.Workspace;
            if (workspace != null)
            {
                workspace.FireModifiedEvent();
            }
            // Mark the CUIFile as modified
            CUIFile.SetWorkspacesAreModified();
        }
    }
}
