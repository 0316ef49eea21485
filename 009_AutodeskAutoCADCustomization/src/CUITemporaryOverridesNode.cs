/*
 * Shows a section's temporary override keys as a container with one child per override. Shift-key
 * overrides that share a name and are defined for both Shift keys collapse into a single node.
 * Cloning, from the container or from a sibling override node, goes through one static routine
 * that resolves name clashes by the requested container action: throw, create a uniquely named
 * copy, or replace the existing override's contents. Command-list drops are refused on the
 * container, and on override nodes when the list is not empty. Deleting an override also removes
 * its shortcut entries.
 */
using System;
using Autodesk.AutoCAD.CAL;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Customization;

namespace Autodesk.AutoCAD.Customization
{
    internal class CUITemporaryOverridesNode : CUIKeyboardCommonNode
    {
        public CUITemporaryOverridesNode( TemporaryOverrideCollection overrides, CustomizationSection cuiFile) :
                base(cuiFile, overrides, NodeTypes.TemporaryOverrides,TreeNodeImageIndex.TemporaryOverrides,"TV_TemporaryOverrideKeys",true )
        {
        }
        /// <summary>
        /// Encodes the Shift side as 1 for left and 2 for anything that is not left.
        /// </summary>
        int shiftCode(TemporaryOverride ovr)
        {
            if( !ovr.IsLeftShiftKey() ) return 2; //right shift
            return 1; //left shift
        }
        internal override void PopulateChildNodes()
        {
            TemporaryOverrideCollection overrides = Tag as TemporaryOverrideCollection;
            if (overrides == null) return;
            // The first pass maps each Shift-key override name to its side code, or to 3 once the
            // same name has been seen again.
            Hashtable htShift = new Hashtable();
            foreach (TemporaryOverride ovr in overrides)
            {
                if (ovr.IsShiftKey())
                {
                    //scan for left and right shift.
                    String name = ovr.Name;
                    if (htShift.ContainsKey(name))
                    {
                        //both left and right shift:
                        htShift[name] = 3;
                    }
                    else
                        //if left shift set to 1, if right shift set to 2
                        htShift[name] = shiftCode(ovr);
                }
            }
            // In the second pass, right-shift entries are skipped when their name maps to 3. A
            // name defined for both Shift keys therefore yields one node, taken from its
            // left-shift entry.
            foreach( TemporaryOverride ovr in overrides)
            {
                if (ovr.IsShiftKey())
                {
                    String name = ovr.Name;
                    if( ((int) htShift[name]) == 3)
                    {
                        if( ovr.IsRightShiftKey() )
                            continue; //can ignore creation of new node
                    }
                }

                CUITemporaryOverrideNode childNode = new CUITemporaryOverrideNode(ovr, mCUIFile);
                Nodes.Add(childNode);
            }
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
            // Commands dragged from the command list can never be dropped on the container.
            effect = DragDropEffects.None;
        }

        #region CLONE

        internal static object cloneOverride(CustomizationSection cui, CUITreeNode sourceNode, object insPoint, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            #region AutoCAD SimSe Region
            CustomizationElement clonedObject = null;
            TemporaryOverride sourceOverride = sourceNode.Tag as TemporaryOverride;
            TemporaryOverride insertionPoint = insPoint as TemporaryOverride;
            TemporaryOverride repOverride = null;
            string repName = null;
            TemporaryOverrideCollection tocol = cui.MenuGroup.TemporaryOverrides;
            // Clash handling runs only when the source name is already taken in the destination
            // collection; otherwise the override is cloned at the insertion point.
            if (!tocol.IsNameFree(sourceOverride.Name))
            {
                if (cAction == ContainerCloneAction.Error)
                    throw new DuplicateContainerException(repName);
                else if (cAction == ContainerCloneAction.CreateNewUnique)
                {
                    // A unique name is built from the localized copy prefix plus the node text,
                    // then with 1, 2 and so on appended, until the name is free and no override
                    // carries it. For example: prefix+Foo, then prefix+Foo1, then prefix+Foo2.
                    int iCopyNum = 0;
                    String tempname = LocalAPIResources.GetString("CSTW_CopyOf") + sourceNode.Text.ToString();
                    while (!tocol.IsNameFree(tempname) || tocol.FindTemporaryOverrideWithName(tempname) != null)
                    {
                        iCopyNum++;
                        tempname = LocalAPIResources.GetString("CSTW_CopyOf")
                                       + sourceNode.Text.ToString() + iCopyNum;
                    }
                    // The copy is built at the insertion point's index in the collection, and only
                    // then renamed.
                    repOverride = new TemporaryOverride(cui.MenuGroup, sourceOverride, cui.MenuGroup.TemporaryOverrides.IndexOf(insertionPoint));
                    repOverride.Name = tempname;
                    return repOverride;
                }
                else if (cAction == ContainerCloneAction.Replace)
                 {
                    // Replace looks up the existing override by the source node's text and
                    // overwrites it with the source. If none matches, null is returned.
                    if (repOverride == null)
                        repOverride = tocol.FindTemporaryOverrideWithName(sourceNode.Text.ToString());
                    if (repOverride != null)
                        repOverride.Replace(sourceOverride);
                    return repOverride;
                }
            }
            #endregion

            // This is also reached when the name clashes but the action is none of the three
            // handled values.
            if (sourceOverride != null)
                clonedObject = cui.MenuGroup.TemporaryOverrides.Clone(sourceOverride, insertionPoint);
            return clonedObject;
        }

        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            // An insertion point is taken only when dropping over an override node. The flag
            // passed is false in Top mode and true otherwise.
            Object insPoint = nodeOver is CUITemporaryOverrideNode ? getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Top ) : null;

             return cloneOverride(mCUIFile, sourceNode, insPoint, ref mAction, ref cAction);
        }
        #endregion

        
        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            TemporaryOverrideCollection overrideColl = Tag as TemporaryOverrideCollection;
            // Delegates to the shared reordering helper, applied to the override collection held
            // in Tag.
            return reOrderingNodes(overrideColl, nodes, insertionNode, insertAfter);
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            return null;
        }

        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { new DropPlayloadType(typeof(CUITemporaryOverrideNode), AllowedDropType.Child) };
    }

    internal class CUITemporaryOverrideNode : CUIToolbarItemNode
    {
        public CUITemporaryOverrideNode(TemporaryOverride ovr, CustomizationSection cuiFile) :
            base(cuiFile, ovr, NodeTypes.TemporaryOverride, TreeNodeImageIndex.TemporaryOverride, ovr.Name, false) 
        {
        }

        internal override void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
        {
            if (cmdList != null)
            {
                // Any non-empty command list is refused; a null or empty list leaves the effect as
                // it was.
                if (cmdList.Count > 0)
                    effect = DragDropEffects.None;
            }
        }

        internal override void UpdateLabel()
        {
            TemporaryOverride ovr = Tag as TemporaryOverride;
            // Line breaks in the override name become spaces, so the label stays on one line.
            this.Text = Util.ReplaceNewLineWithSpace(ovr.Name);
        }

        internal override Object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
        {
            Object insPoint = getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Top );
            return CUITemporaryOverridesNode.cloneOverride(mCUIFile, sourceNode, insPoint, ref mAction, ref cAction);
        }

        protected override bool OnDeleteElement()
        {
            TemporaryOverrideCollection overrideColl = Parent.Tag as TemporaryOverrideCollection;
            TemporaryOverride ovr = Tag as TemporaryOverride;
            if (overrideColl != null && overrideColl.Contains(ovr))
            {
                // Shortcut entries for the override's element ID are removed before the override
                // leaves its collection.
                MainForm.mainTab.ShortcutsGroup.removeEntry(mCUIFile, ovr.ElementID);
                overrideColl.Remove(ovr);
                return true;
            }
            return false;
        }

        protected override void setNewName(string name)
        {
            TemporaryOverride ovr = Tag as TemporaryOverride;
            if (ovr != null)
                ovr.Name = name;
        }

        internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
        {
            return parentHandleReordering(nodes, insertionNode, insertAfter);
        }

        internal override TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
        {
            return parentHandleCommandListDrop(cle, insertionNode, noMode, macroAction);
        }

        protected override void addContextMenuItems(ContextMenuStrip cm)
        {
            this.addContextMenuRenameDelete(cm, new System.EventHandler(this.cm_Rename_Click), new System.EventHandler(this.cm_Remove_Click), false);
            this.addContextMenuDuplicateCopyPaste(cm);
        }

        internal override void cm_Paste_Click(object sender, EventArgs e)
        {
            this.DoPaste(sender, e, true);
        }

        public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[] { new DropPlayloadType(typeof(CUITemporaryOverrideNode), AllowedDropType.Sibling) };

    }

}
