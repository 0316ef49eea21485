/*
 * Shows the dashboard panel collection as a lazily loaded container node: before loading it holds
 * only a placeholder, and afterwards it adds one panel node per panel and populates each.
 * Workspace population mode first ends lazy loading, then has each panel node hide its children;
 * ExitPopulateWorkspaceMode restores them. Reordering and cloning act on the Panels collection,
 * and a cloned panel is also added to workspaces.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace Autodesk.AutoCAD.Customization;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'CUIPanelsNode' is unsupported on: 'ios', 'maccatalyst', 'tvos'

internal class CUIPanelsNode : CUIContainerTreeNode
{
    public CUIPanelsNode(PanelCollection pc, CustomizationSection cuiFile) :
        base(cuiFile, pc, NodeTypes.Panels, TreeNodeImageIndex.ESWDashboard, "TV_Panels", true)
    {
        mLazyLoad = true;
    }

    internal PanelSet PanelSet => mCUIFile.MenuGroup.DashboardPanelSet;

    public PanelCollection Panels => Tag as PanelCollection;

    public void EnterPopulateWorkspaceMode(Workspace ws)
    {
        // Panel nodes must exist before they can hide their children, so a still-lazy node is
        // loaded first.
        if (mLazyLoad)
            exitLazyLoadMode();
        foreach (CUIPanelNode node in Nodes)
            node.EnterPopulateWorkspaceMode(ws);
    }

    public void ExitPopulateWorkspaceMode()
    {
        foreach (CUIPanelNode node in Nodes)
            node.ExitPopulateWorkspaceMode();
    }

    internal override void PopulateChildNodes()
    {
        if (mLazyLoad)
        {
            createLazyNode();
            return;
        }

        if (Panels != null)
            foreach (Panel panel in Panels)
            {
                var node = new CUIPanelNode(panel, mCUIFile);
                Nodes.Add(node);
                node.PopulateChildNodes();
            }
    }

    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
        return reOrderingNodes(Panels, nodes, insertionNode, insertAfter);
    }

    internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver,
        MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
    {
        var panelNode = sourceNode as CUIPanelNode;
        CustomizationElement clone = null;
        // The clone goes before the panel of the node at the insertion point, taken after that
        // node unless over its top half; dropping on this node itself passes null as the anchor.
        var insertBefore = nodeOver != this
            ? getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Top) as Panel
            : null;
        if (panelNode != null)
        {
            clone = Panels.Clone(panelNode.Tag as Panel, insertBefore, ref cAction);
            addToWorkspaces(clone);
        }

        return clone;
    }

    protected void CM_CopyToRibbonPanel_Click(object sender, EventArgs e)
    {
        cm_CopyToRibbonPanels_Click(sender, e);
    }
}
