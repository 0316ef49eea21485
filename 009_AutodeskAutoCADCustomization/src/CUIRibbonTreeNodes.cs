/*
 * Tree nodes for editing a ribbon drop-down (flyout) button and a ribbon panel in the
 * customization tree. The drop-down node makes sure its button owns a panel source with a row, and
 * builds child nodes from the command buttons and separators in that source. It accepts
 * command-list drops by appending a new command button to the first row and cloning the dropped
 * macro into the target customization section. On delete, it removes its item from the parent row.
 * The panel node takes its label from its panel source, and only reorders against nodes of its own
 * type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk;
using Autodesk.Windows;
using acCui = Autodesk.AutoCAD.Customization;
using System.Collections.ObjectModel;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUIRibbonDropDownButtonNode : CUIRibbonItemNode
    {
        public CUIRibbonDropDownButtonNode(CUIRibbonDropDownButton flyout, CustomizationSection cuiFile)
            : base(cuiFile, flyout, NodeTypes.RibbonFlyout, TreeNodeImageIndex.ToolBarOrFlyout, null, false)
        {

            // The constructor requires the wrapped content object to be a RibbonDropDownButton;
            // the label comes from that button's text.
            RibbonDropDownButton flyoutButton = flyout.RibbonContentObject as RibbonDropDownButton;
            
            Text = flyoutButton.Text;

            // A panel source must exist and hold at least one row, because commandListDrop appends
            // every dropped command to Rows[0] without checking.
            if (flyoutButton.PanelSource == null)
                flyoutButton.PanelSource = new RibbonPanelSource();

            if ((flyoutButton.PanelSource.Rows == null) || (flyoutButton.PanelSource.Rows.Count == 0))
            {
                RibbonRow flyoutRow = new RibbonRow();
                flyoutButton.PanelSource.Rows.Add(flyoutRow);
            }
        }

        /// <summary>
        /// Re-reads the label from the wrapped button. It leaves Text unchanged when the tag is not
        /// a CUIRibbonDropDownButton or it has no button.
        /// </summary>
        internal override void UpdateLabel()
        {
            CUIRibbonDropDownButton flyout = Tag as CUIRibbonDropDownButton;
            if (flyout != null)
            {
               RibbonDropDownButton flyoutButton = flyout.RibbonDropDownButton;
               if(flyoutButton != null)
               {
                    Text = flyoutButton.Text;
                }
            }
        }

        /// <summary>
        /// Walks every row in order and creates one child node per command button or separator.
        /// Other item types get no node, so a row holding [command button, separator, label] yields
        /// two children.
        /// </summary>
        internal override void PopulateChildNodes()
        {
            CUIRibbonDropDownButton flyout = Tag as CUIRibbonDropDownButton;
            RibbonDropDownButton flyoutButton = flyout.RibbonContentObject as RibbonDropDownButton;
            if (flyoutButton == null)
                return;

            RibbonPanelSource rowSource = flyoutButton.PanelSource;
            if (rowSource == null)
                return;
           
            CUIRibbonItemNode node = null;

            foreach (RibbonRow row in rowSource.Rows)
            {
                foreach (RibbonItem item in row.Items)
                {
                    // The two casts narrow the item to the only two kinds this node can show.
                    // ICItem is the object handed to the CUI wrapper below.
                    RibbonItem ICItem = item as Autodesk.AutoCAD.Ribbon.RibbonCommandButton;
                    if (ICItem == null)
                        ICItem = item as RibbonSeparator;

                    if (ICItem != null)
                    {
                        if (item is Autodesk.AutoCAD.Ribbon.RibbonCommandButton)
                        {
                            node = new CUIRibbonItemNode(mCUIFile, new CUIRibbonCommandButton(ICItem, mCUIFile.MenuGroup), NodeTypes.RibbonItem, TreeNodeImageIndex.Command, null, false);
                        }
                        else if (item is RibbonSeparator)
                        {
                            node = new CUIRibbonItemSeparatorNode(new CUIRibbonSeparator(ICItem, mCUIFile.MenuGroup), mCUIFile);
                        }
                        Nodes.Add(node);
                    }
                }
            }
        }

        protected override Type[] GetAllowedDragDropPayLoadTypes()
        {
            return new Type[] { typeof(CUIRibbonItemNode), typeof(CUIRibbonDropDownButtonNode), typeof(CUIRibbonItemSeparatorNode), typeof(CUIMenuNode) };
        }

        /// <summary>
        /// When the drag carries a non-empty CommandList, the method returns before
        /// base.OnDragOver, so this node does not change e.Effect for it. Any other payload goes
        /// through the base drag rules.
        /// </summary>
        internal override void OnDragOver(DragEventArgs e)
        {
            CommandList cmdList = (CommandList)e.Data.GetData(typeof(CommandList));
            if ((cmdList != null) && (cmdList.Count > 0))
            {
                return;
            }

            base.OnDragOver(e);
        }

        /// <summary>
        /// Static so that callers holding only the flyout and its node can reuse it. Control
        /// entries and entries without a menu macro return null. Otherwise it builds a
        /// RibbonCommandButton whose Id, SourceItemName and MenuMacroId all equal the macro's
        /// ElementID, with the macro's name as text. It appends the button to the end of the first
        /// row, adds a matching tree node, and returns that node.
        /// </summary>
        internal static TreeNode commandListDrop(CustomizationSection cui, CUIRibbonDropDownButton flyout, TreeNode flyoutNode, CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            if (cle.Source == CommandList.kControl)
                return null;

            MultiSelectTreeview mSTV = flyoutNode.TreeView as MultiSelectTreeview;

            RibbonDropDownButton flyoutButton = flyout.RibbonContentObject as RibbonDropDownButton;

            MenuMacro mm = cle.MenuMacro;
            if (mm == null)
                return null;

            Autodesk.AutoCAD.Ribbon.RibbonCommandButton cb = new Autodesk.AutoCAD.Ribbon.RibbonCommandButton();
            cb.Id = mm.ElementID;
            cb.SourceItemName = mm.ElementID;
            cb.Text = mm.macro.Name;
            cb.MenuMacroId = mm.ElementID;
            flyoutButton.PanelSource.Rows[0].Items.Add((RibbonItem)cb);

            // Copies the referenced macro from the entry's own section into cui, so the ID stored
            // on the new button names a macro inside the file being edited.
            Collection<string> macroIDs = new Collection<string>();
            macroIDs.Add(mm.ElementID);
            MainForm.CloneMenuMacros(mm.CustomizationSection, cui, macroIDs);

            CUIRibbonItem cuiRb = new CUIRibbonCommandButton(cb, cui.MenuGroup);
            cuiRb.ElementID = mm.ElementID;

            CUIRibbonItemNode cuiRbItemNode = new CUIRibbonItemNode(cui, cuiRb,
                NodeTypes.RibbonItem, TreeNodeImageIndex.Command, null, false);
            flyoutNode.Nodes.Add(cuiRbItemNode);

            // Searches the flyout's children for the node tagged with cuiRb, which is the node
            // just added, and returns it to the caller.
            return mSTV.FindTreeNodeTag(cuiRb, flyoutNode.Nodes);
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            // A drop in the middle of this node uses its last child as the insertion node. Top and
            // bottom drops pass null.
            return commandListDrop(mCUIFile, Tag as CUIRibbonDropDownButton, this, cle, (MultiSelectTreeview.NodeOverMode.Middle == noMode) ? getLastNode(this) : null, noMode, macroAction);
        }

        protected override void addContextMenuItems(ContextMenu cm)
        {
            addMenuItemSeparator(cm);
            addContextMenuRenameDelete(cm,
                new System.EventHandler(cm_Rename_Click),
                new System.EventHandler(cm_Remove_Click),
                false);
            addContextMenuDuplicateCopyPaste(cm);
        }

        internal override void cm_Rename_Click(object sender, EventArgs e)
        {
            startLabelEdit(this);
        }

        protected override void cm_Remove_Click(object sender, EventArgs e)
        {
            MSTreeView.RemoveSelectedNodes(true, false);
        }

        /// <summary>
        /// Removes the underlying ribbon item from the parent row's RibbonRow, but only when the
        /// parent is a CUIRibbonRowNode and every lookup resolves. It reports true whether or not
        /// anything was removed.
        /// </summary>
        protected override bool OnDeleteElement()
        {
            CUIRibbonRowNode cuiRowNode = Parent as CUIRibbonRowNode;
            CUIRibbonRow cuiRow = (cuiRowNode != null) ? cuiRowNode.Tag as CUIRibbonRow : null;
            RibbonRow row = (cuiRow != null) ? cuiRow.RibbonRow : null;
            CUIRibbonDropDownButton cuiFlyout = Tag as CUIRibbonDropDownButton;
            RibbonItem item = (cuiFlyout != null) ? cuiFlyout.RibbonItem : null;
            if (cuiRowNode != null && row != null && item != null)
            {
                row.Items.Remove(item);
            }
            return true;
        }

        /// <summary>
        /// A rename writes the new name straight to the button's Text. It requires the content
        /// object to cast to RibbonButton.
        /// </summary>
        protected override void setNewName(string name)
        {
            CUIRibbonDropDownButton flyout = Tag as CUIRibbonDropDownButton;
            RibbonButton button = flyout.RibbonContentObject as RibbonButton;

            button.Text = name;

        }
    }
       

    internal class CUIRibbonPanelNode : CUIRibbonItemTreeNode
    {
        public CUIRibbonPanelNode(CUIRibbonPanel cuiRibbonPanel, CustomizationSection cuiFile) :
        base(cuiFile, cuiRibbonPanel, NodeTypes.RibbonPanel, TreeNodeImageIndex.RibbonPanel, null, false)
        {
            // Sets the initial label as soon as the tag is known.
            UpdateLabel();
        }

        /// <summary>
        /// Unwraps the RibbonPanel from the CUIRibbonPanel tag.
        /// </summary>
        internal RibbonPanel RibbonPanel
        {
            get
            {
                CUIRibbonPanel cuiRibbonPanel = Tag as CUIRibbonPanel;
                return cuiRibbonPanel.RibbonPanel;
            }
        }



        protected override Type[] GetAllowedDragDropPayLoadTypes()
        {
            return new Type[] { typeof(CUIRibbonPanelSourceNode), typeof(CUIRibbonPanelNode) };
        }

        /// <summary>
        /// Uses the panel source's Name, or its Title when Name is null or empty. For example, Name
        /// "" with Title "Draw" gives "Draw". Without a direct Source, it scans the ribbon
        /// content's panel sources for an ordinal (case-sensitive) Id match with SourceId. The loop
        /// does not stop at a match, so the last match sets the text. With no match, the text stays
        /// as it was.
        /// </summary>
        internal override void UpdateLabel()
        {
            RibbonPanel ribbonPanel = RibbonPanel;
            if (ribbonPanel != null)
            {
                if (ribbonPanel.Source != null)
                {
                    Text = !string.IsNullOrEmpty(ribbonPanel.Source.Name) ? ribbonPanel.Source.Name : ribbonPanel.Source.Title;
                }
                else
                {
                    Autodesk.AutoCAD.Ribbon.RibbonContent content = GetRibbonContent();
                    if (content != null && content.PanelSources != null)
                    {
                       
                        foreach(RibbonPanelSource source in content.PanelSources)
                        {
                            if (String.CompareOrdinal(source.Id, ribbonPanel.SourceId) == 0)
                            {
                                Text =!string.IsNullOrEmpty(source.Name) ? source.Name : source.Title;
                              
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Compares exact runtime types, so a subclass of this node is not accepted. Only same-type
        /// insertion targets are handed to the parent's reordering; any other target returns null.
        /// </summary>
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            if (insertionNode.GetType() == GetType())
                return parentHandleReordering(nodes, insertionNode, insertAfter);

            return null;
        }
    }
}
