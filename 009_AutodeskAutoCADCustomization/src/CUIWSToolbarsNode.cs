/*
 * Lists the toolbars referenced by a workspace, one child per shown toolbar, and turns toolbar
 * drops into workspace references. Hidden references, the QAT reference and one known empty
 * reference are left out, and other references without a resolved label get a numbered placeholder
 * label. Dropping a workspace toolbar creates a reference from the source file's toolbar; dropping
 * a toolbar from the customize tree creates or finds the reference and makes it visible.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
  // Workspace elements nodes to follow 
  internal class CUIWSToolbarsNode : CUIContainerTreeNode
  {
    #region class constructor
    public CUIWSToolbarsNode(WorkspaceToolbarCollection tbs, CustomizationSection cuiFile)
      :base(cuiFile, tbs,NodeTypes.ToolBars,TreeNodeImageIndex.ToolBars, "TV_Toolbars", true)
    {
    }
    internal WorkspaceToolbarCollection WorkspaceToolbars
    {
      get
      {
        return Tag as WorkspaceToolbarCollection;
      }
    }
    #endregion

    #region override methods
    public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
      {
        new DropPlayloadType(  typeof(CUIWSToolbarNode), AllowedDropType.Child),
        new DropPlayloadType(  typeof(CUIToolbarNode), AllowedDropType.Child)
      };

    //  Handle nodes being re-ordered
    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
      return reOrderingNodes(WorkspaceToolbars, nodes, insertionNode, insertAfter);
    }

    internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction) 
    {
      CUIToolbarNode tbNode = sourceNode as CUIToolbarNode;
      CUIWSToolbarNode wsTbNode = sourceNode as CUIWSToolbarNode;

      // The parent node holds the workspace. A workspace toolbar node returns what CreateWSToolbar
      // gives, while the toolbar branch below returns null even when it succeeds.
      Workspace ws = Parent.Tag as Workspace;
      if (wsTbNode != null)
      {
        WorkspaceToolbar wsToolbar = wsTbNode.Tag as WorkspaceToolbar;
        // ferret out the reference toolbar
        CustomizationSection cuiSource = sourceNode.CUIFile;            // Source CUI file
        Toolbar tbSourceToolbar = cuiSource.getToolbar(wsToolbar.ToolbarId);
        if (tbSourceToolbar != null )
          return mCUIFile.CreateWSToolbar(ws, tbSourceToolbar,sourceNode.CUIFile);
      }
      if (tbNode != null)
      {
        Toolbar toolbarClone = sourceNode.Tag as Toolbar;
        if ( toolbarClone  != null )
        {
          WorkspaceToolbar ws_Toolbar = mCUIFile.CreateWSToolbar(ws, toolbarClone, sourceNode.CUIFile);
          if (ws_Toolbar == null)     // in this case, it's a same file copy, then simply toggle the display
          {
            // The lookup passes the name of the source toolbar's parent.
            ws_Toolbar = mCUIFile.FindWSToolbar(ws, toolbarClone, toolbarClone.Parent.Name);   // Find toolbar with the same name in the current CUI
          }
          if (ws_Toolbar != null)
          {
            // Display 1 shows the reference; PopulateChildNodes skips references whose Display is
            // 0.
            ws_Toolbar.Display = 1;
          }
        }
      }
      return null;
    }
    #endregion

    protected override bool EnableContextMenu
    {
      get
      {
        // The context menu is off only inside a workspace tree view that is not in populate mode;
        // everywhere else it stays on.
        WorkspaceTreeView wsTreeView = TreeView.Parent.Parent as WorkspaceTreeView;
        if (wsTreeView != null && wsTreeView.InPopulateWorkspaceMode == false)
          return false;
        return true;
      }
    }

    #region auto-populate child nodes
    internal override void PopulateChildNodes()
    {
      if (WorkspaceToolbars != null)
      {
        // Counts unresolved references so each one gets its own number in the label, starting at 1
        // because of the pre-increment; the skipped ContentSearch entry uses no number.
        int nullToolbarRef = 0;
        foreach (WorkspaceToolbar wsToolbar in WorkspaceToolbars)
        {
          if (wsToolbar.Display == 0)
            continue;

          CUIWSToolbarNode tbNode = new CUIWSToolbarNode(wsToolbar, mCUIFile);
          string qatname = "ID_QAT";
          // This is a prefix match on six characters, so any id starting with ID_QAT is left out.
          if (String.CompareOrdinal(wsToolbar.ToolbarId, 0, qatname, 0, qatname.Length) != 0)       // skip over ID_QAT toolbar
          {
            // An empty label after construction is taken to mean the reference did not resolve.
            if (tbNode.Text == "")
            {
              // special case: ignore if it's a null reference to built-in ContentSearch toolbar
              if (wsToolbar.MenuGroup == "CONTENTSEARCH" && wsToolbar.ToolbarId == "TB_0011")
              {
                continue;
              }
              tbNode.Text = LocalResources.GetString("WS_TREE_Unresolved_Node_1")
                + " " + ++nullToolbarRef
                + " (" + LocalResources.GetString("WS_TREE_Unresolved_Node_2")
                + ": " + wsToolbar.MenuGroup + ")";
            }
            Nodes.Add(tbNode);
          }
        }
      }
    }
    #endregion
  }
}
