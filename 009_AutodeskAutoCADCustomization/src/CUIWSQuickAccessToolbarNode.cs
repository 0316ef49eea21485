/*
 * Represents a workspace's Quick Access Toolbar entry in the tree by resolving the workspace's
 * toolbar reference to a QuickAccessToolbar, showing it as a single reference child and accepting
 * drops of ribbon items and command macros. Which drag types it accepts depends on whether it sits
 * in the customize tree or the workspace tree. A command drop inserts a new RibbonCommandButton
 * into the resolved toolbar, marks the toolbar modified and fires its Modified event. It then
 * rebuilds the node through rePopulateChildNodes, which swaps this node for a fresh one at the
 * same index under the workspace node. The constructor subscribes to the toolbar's Modified event
 * so item nodes are rebuilt when the toolbar changes.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
  internal class CUIWSQuickAccessToolbarNode : CUIContainerTreeNode
  {

    #region class constructor       
    public CUIWSQuickAccessToolbarNode(WorkspaceQuickAccessToolbar wsQuickAccessToolbar, CustomizationSection cuiFile)
      : base(cuiFile, wsQuickAccessToolbar, NodeTypes.QuickAccessToolbars, TreeNodeImageIndex.QuickAccessToolbars, "TV_QAT", true)
    {
      // attach the modified event of the referenced toolbar
      QuickAccessToolbar qatToolbar = GetQATToolbar();
      // The subscription is made only when the reference resolves in this node's file; an
      // unresolved reference leaves the node without updates.
      if (qatToolbar != null)
        qatToolbar.Modified += new EventHandler(Toolbar_Modified);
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
        new DropPlayloadType(  typeof(CUIRibbonCommandButtonNode), AllowedDropType.Child),
        new DropPlayloadType(  typeof(CUIRibbonSplitButtonNode), AllowedDropType.Child),
        new DropPlayloadType(  typeof(CUIRibbonButtonNode), AllowedDropType.Child),
        new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Child),
        new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Child),
      };

    internal override DropPlayloadType[] GetAllowedDragDropPayLoadTypes()
    {
      // The node's tree view sits inside a TreeViewControl, and that control's own parent tells
      // which of the two editors shows this node.
      TreeViewControl owningTreeView = MSTreeView.Parent as TreeViewControl;

      if (owningTreeView != null && owningTreeView.Parent != null)
      {
        if (owningTreeView.Parent is CustomizeTreeView)        // allow re-ordering inside the Customize tree
        {
          return AllowedDragDropPayLoadTypes;
        }
        if (owningTreeView.Parent is WorkspaceTreeView)        // otherwise the workspace tree view can't drag QAT tool into its self
        {
          return  new DropPlayloadType[] { new DropPlayloadType(typeof(CUIQATToolbarNode), AllowedDropType.Child) }; 
        }
      }
      // Null is returned when the node is in neither editor or the control chain is incomplete.
      return null;
    }

    //  Re-Ordering nodes
    internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
    {
      // Reordering works on the resolved toolbar's RibbonItems list, so it relies on the reference
      // resolving in this file.
      return reOrderingNodes(GetQATToolbar().RibbonItems, nodes, insertionNode, insertAfter);
    }
    //  Override to support drag macros from CommandList to this toolbar
    internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
    {
      // A single entry that is not a menu macro rejects the whole drag; an empty or null list
      // leaves the effect as the caller set it.
      if (cmdList != null && cmdList.Count > 0)
      {
        foreach (CommandListEntry cle in cmdList)
        {
          if (!cle.isMenuMacro)
          {
            effect = DragDropEffects.None;
            break;
          }
        }
      }
    }
    internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
    {
      if (sourceNode is CUIQATToolbarNode)
      {
        Workspace ws = Parent.Tag as Workspace;
        QuickAccessToolbar tb = sourceNode.Tag as QuickAccessToolbar;
        if (tb != null)
        {
          // Dropping a QAT toolbar here makes this file create a workspace reference to it in the
          // parent workspace, passing along the source node's file.
          return mCUIFile.CreateWSQuickAccessToolbar(ws, tb, sourceNode.CUIFile);
        }
        return null;
      }
      
      QuickAccessToolbar qatToolbar = GetQATToolbar();
      if (qatToolbar == null)
        return null;
      // Any other node is treated as an item to copy into the resolved toolbar.
      return CUIQATToolbarNode.toolbarClone(mCUIFile, qatToolbar, sourceNode, nodeOver, noMode, ref mAction, ref cAction);
    }

    //  Handle command list drop on a toolbar node or on a toolbar item
    internal TreeNode commandListDrop(CustomizationSection cui, QuickAccessToolbar tb, TreeNode tbNode
                                                   , CommandListEntry cle
                                                   , TreeNode insertionNode
                                                   , MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
    {
      // Any mode other than the enum's default value sets the flag passed to getInsertionNodeTag.
      bool isForceInsertAfter = (noMode != default(MultiSelectTreeview.NodeOverMode));
      object insertionNodeTag = CUITreeNode.getInsertionNodeTag(insertionNode, isForceInsertAfter);
      if (insertionNodeTag == null && insertionNode == null)  // indicates append
      {
        // With neither a node nor a tag, the first child of the toolbar node supplies the hint.
        insertionNodeTag = CUITreeNode.getFirstNodeTag(tbNode);
      }

      // The tree view is read before rePopulateChildNodes runs, because that call removes this
      // node from its parent and so detaches it from the view.
      MultiSelectTreeview tv = tbNode.TreeView as MultiSelectTreeview;


      // The macro is cloned into the target file first; if that fails, nothing is inserted.
      MenuMacro newMenuMacro = CUITreeNode.cloneMenuMacro(cui, cle.MenuMacro);
      if (newMenuMacro == null)
        return null;
      // Only a RibbonItem tag gives an index; anything else, or an item not in the list, ends as
      // -1 and the button is appended. Example: with items A, B, C and B as the tag, the index is
      // 1 and the new button goes between A and B.
      int insertionIndex = (insertionNodeTag != null && insertionNodeTag is RibbonItem) ? tb.RibbonItems.IndexOf((RibbonItem)insertionNodeTag) : -1;
      RibbonCommandButton tbb = new RibbonCommandButton(tb);
      tbb.ElementID = newMenuMacro.ElementID;
      tbb.Text = newMenuMacro.macro.Name;
      tbb.CopyFrom(newMenuMacro.macro);

      if (insertionIndex > -1
        && (insertionIndex) < tb.RibbonItems.Count)
      {
        tb.RibbonItems.Insert(insertionIndex, tbb);
      }
      else
      {
        tb.RibbonItems.Add(tbb);

      }
      // Parent is set after insertion. The toolbar is then marked modified and its Modified event
      // is raised, which reaches Toolbar_Modified on nodes subscribed to this toolbar.
      tbb.Parent = tb;
      tb.SetIsModified();
      tb.FireModifiedEvent();
      rePopulateChildNodes();   // Hack: re-populate all the tool nodes on the toolbar

      return tv.FindTreeNodeTag(tbb, tbNode.Nodes);
    }

    //  Drag Drop MenuMacro to QAT Toolbar
    internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode
                                                   , MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
    {
      // A Middle drop uses the last child as the insertion node; other modes pass null.
      TreeNode tbItemNode = (MultiSelectTreeview.NodeOverMode.Middle == noMode) ? CUITreeNode.getLastNode(this) : null;
      QuickAccessToolbar qatToolbar = GetQATToolbar();
      if (qatToolbar == null)
        return null;
      return commandListDrop(mCUIFile, qatToolbar, this, cle,tbItemNode, noMode, macroAction);
    }

    public QuickAccessToolbar GetQATToolbar()
    {
      if (WorkspaceQuickAccessToolbar == null)
        return null;
      // The reference is looked up by ToolbarId in this node's own file, whereas
      // PopulateChildNodes looks in the file of the reference's menu group.
      return mCUIFile.getQuickAccessToolbar(WorkspaceQuickAccessToolbar.ToolbarId);
    }


    internal override void PopulateChildNodes()
    {
      if (WorkspaceQuickAccessToolbar != null)
      {
        CustomizationSection cui = cuiFileFromGroup(WorkspaceQuickAccessToolbar.MenuGroup);
        if (cui != null)
        {
          QuickAccessToolbar tb = cui.getQuickAccessToolbar(WorkspaceQuickAccessToolbar.ToolbarId);
          if (tb != null)
          {
            // tool ref node
            CUIWSQuickAccessToolbarReferenceNode tbNode = new CUIWSQuickAccessToolbarReferenceNode(WorkspaceQuickAccessToolbar, mCUIFile);
            // Only one child is added: a reference node for the whole toolbar. Nothing is added
            // when the menu group's file is not loaded or has no toolbar with that id.
            Nodes.Add(tbNode);

            Expand();
          }
        }
      }
    }
    internal override void rePopulateChildNodes()
    {
      CUIWorkspaceNode wsNode = base.Parent as CUIWorkspaceNode;
      if (wsNode == null)
        return;

      // The index of the first QAT node under the workspace lets the rebuilt node take the same
      // place; if none is found, nothing changes.
      int index = -1;
      for (int i = 0; i < wsNode.Nodes.Count; i++)
      {
        if (wsNode.Nodes[i] is CUIWSQuickAccessToolbarNode)
        {
          index = i;
          break;
        }
      }

      if (index < 0)
        return;

      wsNode.Nodes.RemoveAt(index);
      // The new node is built from the workspace's current reference, so its constructor
      // subscribes again and resolves the toolbar afresh.
      CUIWSQuickAccessToolbarNode newQat = new CUIWSQuickAccessToolbarNode((wsNode.Tag as Workspace).WorkspaceQuickAccessToolbar, mCUIFile);
      wsNode.Nodes.Insert(index, newQat);
      newQat.PopulateChildNodes(true);   // Hack: re-populate all the tool nodes on the toolbar
      newQat.Expand();
    }

    #endregion
    private void Toolbar_Modified(System.Object sender, System.EventArgs e)
    {
      // The toolbar is looked up again on every change, and existing child nodes are reused by
      // tag.
      populateToolbarItems(GetQATToolbar(), mCUIFile, this, true);
    }

    internal static void populateToolbarItems(QuickAccessToolbar tb, CustomizationSection cui, CUITreeNode parent, bool reuseNode)
    {
      if (tb == null)       // may be null if referencing a toolbar defined in another Cui that is not loaded
        return;

      // Existing child nodes are indexed by Tag, keeping the first node for a duplicated tag, and
      // then all children are cleared so the loop below re-adds them in the toolbar's current
      // order. Example: children for items A, B and a new order B, A give nodes B, A without
      // rebuilding either one.
      Hashtable items = null;
      if (reuseNode)
      {
        items = new Hashtable();
        foreach (CUITreeNode item in parent.Nodes)
        {
          if (!items.ContainsKey(item.Tag))
            items.Add(item.Tag, item);
        }
        parent.Nodes.Clear();
      }

      foreach (object oo in tb.RibbonItems)
      {
        RibbonItem ooItem = oo as RibbonItem;

        CUITreeNode ooItemNode = null;
        if (reuseNode && items != null && items.Contains(oo))
        {
          ooItemNode = items[oo] as CUITreeNode;
        }
        // A new node is made only when none was reused; entries that are not RibbonItem objects
        // are skipped, and separators get their own node type.
        if (ooItemNode == null)
        {

          if (ooItem == null)
            continue;

          if (ooItem is RibbonSeparator)
          {
            ooItemNode = new CUIRibbonItemSeparatorNode(ooItem as RibbonSeparator, cui);
          }
          else
          {
            ooItemNode = CUIRibbonItemNode.Create(cui, ooItem);
          }
        }

        if (ooItemNode != null)
          parent.Nodes.Add(ooItemNode);
      }
    }

  }
}
