/*
 * Shows a customization file's toolbar collection as a tree node, with one child per toolbar built
 * on demand, and handles toolbars, toolbar items, flyouts or menus dropped onto it. Children stay
 * a lazy placeholder until lazy mode is left. EnterPopulateWorkspaceMode forces that before it
 * passes workspace mode to each toolbar child. Dropped nodes are cloned into this file's menu
 * group, and new toolbars are registered with workspaces through addToWorkspaces.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
  //  Toolbar Collection Node
  internal class CUIToolbarsNode : CUIContainerTreeNode
  {
    #region class constructor
    public CUIToolbarsNode(ToolbarCollection tbs, CustomizationSection cuiFile) :base(cuiFile, tbs,NodeTypes.ToolBars,TreeNodeImageIndex.ToolBars, "TV_Toolbars", true)
    {
      // While this is set, PopulateChildNodes only adds a placeholder, so no toolbar nodes are
      // built until lazy mode is exited.
      mLazyLoad = true;                      // Lazy load child nodes
    }
    public ToolbarCollection Toolbars
    {
      get
      {
        return Tag as ToolbarCollection;
      }
    }
    #endregion
    public void EnterPopulateWorkspaceMode(Workspace ws)
    {
      // Leaving lazy mode first makes the loop below walk the real toolbar nodes instead of the
      // placeholder.
      if (mLazyLoad)
      {
        exitLazyLoadMode();
      }

      foreach (CUIToolbarNode tbNode in Nodes)
      {
        tbNode.EnterPopulateWorkspaceMode(ws);
      }
    }
    public void ExitPopulateWorkspaceMode()
    {
      foreach (CUIToolbarNode tbNode in Nodes)
      {
        tbNode.ExitPopulateWorkspaceMode();
      }
    }

    internal override void PopulateChildNodes()
    {
      if (mLazyLoad)
      {
        createLazyNode();
        return;
      }
      ToolbarCollection tbs = Tag as ToolbarCollection;
      if (tbs != null)
      {
        string tbname = "ID_QAT";
        foreach (Toolbar tb in tbs)
        {
          CUIToolbarNode tbNode = new CUIToolbarNode(tb, mCUIFile);

          // The comparison covers only the first six characters, so any ElementID that starts with
          // ID_QAT is left out; the node is still created but never added.
          if (String.CompareOrdinal(tb.ElementID, 0, tbname, 0, tbname.Length) != 0)       // skip over ID_QAT toolbar
          {
            Nodes.Add(tbNode);
            // Each toolbar node is filled right away, so its buttons are built together with the
            // collection.
            tbNode.PopulateChildNodes();
          }
        }
      }
    }

    public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
      {
        new DropPlayloadType(  typeof(CUIToolbarNode), AllowedDropType.Child)
      ,  new DropPlayloadType(typeof(CUIToolbarFlyoutNode), AllowedDropType.Child)
            ,  new DropPlayloadType(  typeof(CUIMenuNode), AllowedDropType.Child)
      };

    //  Clone an item from the tree view
    internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
    {
      CUIToolbarFlyoutNode flyoutNode = sourceNode as CUIToolbarFlyoutNode;
      CUIToolbarControlNode tbControlNode = sourceNode as CUIToolbarControlNode;
      CUIToolbarItemNode tbItemNode = sourceNode as CUIToolbarItemNode;
      CUIToolbarItemSeparatorNode tbSeparatorNode = sourceNode as CUIToolbarItemSeparatorNode;
      CUIToolbarNode tbNode = sourceNode as CUIToolbarNode;
      CUIMenuNode menuNode = sourceNode as CUIMenuNode;

      CustomizationSection cuiFile = sourceNode.CUIFile;            // Source CUI file

      // Stays null when the source node is none of the handled kinds, and the caller receives that
      // null. The position hint below comes from the node under the cursor, or is null when
      // dropping onto this collection node itself; a Middle drop is passed as the flag.
      CustomizationElement clone = null;

      //  insertionNode.Tag is the Source
      Toolbar insertPositionHintToolbar = ( nodeOver != this) ? CUITreeNode.getInsertionNodeTag(nodeOver, MultiSelectTreeview.NodeOverMode.Middle == noMode) as Toolbar : null;

      if (flyoutNode != null)
      {
        Toolbar sourceFlyout = flyoutNode.Toolbar;
        clone = mCUIFile.MenuGroup.Toolbars.Clone(sourceFlyout, insertPositionHintToolbar, ref cAction);

        addToWorkspaces(clone);  // add ToolbarFlyout to workspace, if the source is loaded onto a workspace.      
      }
      else if (tbControlNode != null || tbItemNode != null || tbSeparatorNode != null)
      {
        // Loose controls, buttons and separators need a toolbar to live in, so a new one is
        // created in this file's menu group and gets the copy at index -1; the copied item, not
        // the new toolbar, is returned.
        Toolbar newTb = new Toolbar(mCUIFile.MenuGroup);
        addToWorkspaces(newTb);  // add toolbar to workspace, if the source is loaded onto a workspace.      

        if (tbControlNode != null)
        {
          clone = new ToolbarControl(tbControlNode.Tag as ToolbarControl, newTb, -1 );
        }
        else
          clone = new ToolbarButton((tbItemNode != null) ? tbItemNode.Tag as ToolbarButton  : (tbSeparatorNode != null) ? tbSeparatorNode.Tag as ToolbarButton : null, newTb, -1);
      }
      else if (tbNode != null)
      {
      	Toolbar sourceTb = tbNode.Tag as Toolbar;
        	clone = mCUIFile.MenuGroup.Toolbars.Clone(sourceTb, insertPositionHintToolbar, ref cAction);
      
        addToWorkspaces(clone);  // add toolbar to workspace, if the source is loaded onto a workspace.      
      }
      else if (menuNode != null)
      {
        PopMenu sourceMenu = menuNode.Tag as PopMenu;
        // A menu node with no PopMenu tag yields null, and nothing is added.
        if (sourceMenu != null)
        {
        	clone = mCUIFile.MenuGroup.Toolbars.Clone(sourceMenu,insertPositionHintToolbar, ref cAction);

          addToWorkspaces(clone);  // add PopupMenu to workspace
        }
      }
      return clone;
    }

    //  Handle nodes being re-ordered
    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
      return reOrderingNodes(Toolbars, nodes, insertionNode, insertAfter); 
    }

    protected override void addContextMenuItems(ContextMenuStrip cm)
    {
      // Entries appear in this order: separator, New Toolbar, rename and delete, then duplicate,
      // copy and paste.
      addMenuItemSeparator(cm);
      addEditMenuItem(cm, "CM_NewToolbar", new EventHandler(cm_NewToolbar_Click));
      addContextMenuRenameDelete(cm);

      addContextMenuDuplicateCopyPaste(cm);
    }
  }
}
