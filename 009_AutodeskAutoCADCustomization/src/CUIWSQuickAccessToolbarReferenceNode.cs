/*
 * Acts as the single child under a workspace's Quick Access Toolbar node, labelled with the
 * referenced toolbar's name and holding the workspace reference as its tag. Reordering and
 * repopulating are handed to the parent node. Drops of QAT toolbars or of other workspace QAT
 * nodes create a new reference in the grandparent workspace. The context menu either leaves
 * populate mode or clears the workspace's reference and removes the node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
  //  Workspace Quick Access Toolbar Reference node
  internal class CUIWSQuickAccessToolbarReferenceNode : CUIContainerTreeNode
  {
    #region constructor
    public CUIWSQuickAccessToolbarReferenceNode(WorkspaceQuickAccessToolbar wsToolbar, CustomizationSection cuiFile)
      : base(cuiFile, wsToolbar,NodeTypes.QuickAccessToolbars,TreeNodeImageIndex.QuickAccessToolbar, null, false)
    {
      this.UpdateLabel();
    }
    internal WorkspaceQuickAccessToolbar WorkspaceQuickAccessToolbar
    {
      get
      {
        return Tag as WorkspaceQuickAccessToolbar;
      }
    }
    #endregion

    #region override methods
    public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
      {
        new DropPlayloadType(  typeof(CUIQATToolbarNode), AllowedDropType.Child)
      };

    //  Handle nodes being re-ordered
    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
      return parentHandleReordering(nodes, insertionNode, insertAfter);
    }

    /// <summary>
    /// Rebuilding is done by the parent QAT node, which replaces itself and this child with fresh
    /// nodes.
    /// </summary>
    internal override void rePopulateChildNodes()
    {
      (Parent as CUIContainerTreeNode).rePopulateChildNodes();
    }

    internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction) 
    {
      CUIQATToolbarNode tbNode = sourceNode as CUIQATToolbarNode;
      CUIWSQuickAccessToolbarNode wsTbNode = sourceNode as CUIWSQuickAccessToolbarNode;

      // The workspace is two levels up, because this node sits under the QAT node, which sits
      // under the workspace node.
      Workspace ws = Parent.Parent.Tag as Workspace;
      if (wsTbNode != null)
      {
        WorkspaceQuickAccessToolbar wsToolbar = wsTbNode.Tag as WorkspaceQuickAccessToolbar;
        // ferret out the reference QAT
        CustomizationSection cuiSource = sourceNode.CUIFile;            // Source CUI file
        // The dropped workspace node holds only an id, so the toolbar is resolved in the source
        // file; if it is missing there, no reference is created.
        QuickAccessToolbar qatSourceToolbar = cuiSource.getQuickAccessToolbar(wsToolbar.ToolbarId);
        if (qatSourceToolbar != null )
          return mCUIFile.CreateWSQuickAccessToolbar(ws, qatSourceToolbar,sourceNode.CUIFile);
      }
      if (tbNode != null)
      {
        QuickAccessToolbar toolbarClone = sourceNode.Tag as QuickAccessToolbar;
        if (toolbarClone != null)
          return mCUIFile.CreateWSQuickAccessToolbar(ws, toolbarClone, sourceNode.CUIFile);
      }
      return null;
    }
    
    internal override void UpdateLabel()
    {
      WorkspaceQuickAccessToolbar wsToolbar = Tag as WorkspaceQuickAccessToolbar;
      // Without a loaded file for the menu group, the label names the group as unresolved; if the
      // file is loaded but has no matching toolbar, Text keeps its previous value.
      CustomizationSection cui = cuiFileFromGroup(wsToolbar.MenuGroup);
      if (cui == null)
      {
        Text = LocalResources.GetString("WS_TREE_Unresolved_Node_1")
            + " (" + LocalResources.GetString("WS_TREE_Unresolved_Node_2")
            + ": " + wsToolbar.MenuGroup + ")";
        return;
      }
      QuickAccessToolbar tb = cui.getQuickAccessToolbar(wsToolbar.ToolbarId);
      if (tb != null)
      {
        if (tb.Name == null)
        {
          // A name is generated and kept on the toolbar, so the Replace call below has a string to
          // work on.
          tb.GenerateUniqueName();        // QAT don't have name.
        }
        // Ampersands are removed and line breaks turned into spaces, so 'Quick &Access' shows as
        // 'Quick Access'.
        Text = Util.ReplaceNewLineWithSpace(tb.Name.Replace("&", ""));
      }
    }

    //  Shortcut menu handling
    public override void OnShowContextMenu(Point loc)
    {
      // In populate mode only the exit command is offered; otherwise only Remove is offered.
      if (MSTreeView.OverrideContextMenu)
      {
        ContextMenuStrip cm = new ContextMenuStrip();
        addMenuItem(cm, "CM_ExitPopulateWorkspace", new EventHandler(cm_ExitWorkspaceMode));
        cm.Show(TreeView, loc);
      }
      else
      {
        ContextMenuStrip cm = new ContextMenuStrip();
        addEditMenuItem(cm, "CM_Remove", new EventHandler(removeFromWS));
        cm.Show(TreeView, loc);
      }
    }
    #endregion

    #region cm handlers
    void removeFromWS(System.Object sender, System.EventArgs e)
    {
      Workspace ws = Parent.Parent.Tag as Workspace;
      if (ws != null)
      {
        // The workspace keeps its reference with no toolbar, so it shows none; the revision is
        // updated before the node is removed from the tree.
        WorkspaceQuickAccessToolbar.ToolbarId = null;
        ws.UpdateRevision();
      }
      // The workspaces are flagged modified and the node is removed even when no workspace is
      // found above it.
      CUIFile.SetWorkspacesAreModified();

      Parent.Nodes.Remove(this);
    }
    #endregion
  }
}
