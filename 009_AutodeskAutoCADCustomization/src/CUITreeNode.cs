/*
 * Holds the shared behaviour of every node in the customization tree: each node pairs a TreeNode
 * with an element of the customization section in mCUIFile, usually stored in Tag. Drag-over and
 * paste are accepted or refused from type tables: a static table for command-list drops, and a
 * per-subclass public field named AllowedDragDropPayLoadTypes that is found by reflection.
 * Context-menu handlers create, rename, copy, paste and delete elements, always changing the model
 * collection and the child TreeNodes together. A node can be lazy, holding a placeholder child
 * until exitLazyLoadMode clears it and calls the virtual PopulateChildNodes, so creation helpers
 * exit lazy mode on the target container before inserting. Renames go through startLabelEdit,
 * which hooks afterLabelEdit on the TreeView; that handler unhooks itself, validates the name and
 * then calls setNewName. Copy, duplicate and paste share the list MainForm.mainTab.mCopiedItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Subclasses override hooks such as OnDeleteElement, setNewName, PopulateChildNodes and
	/// addContextMenuItems; IsDeleteable and IsRenameable use reflection to check whether the first
	/// two are overridden.
	/// </summary>
	public abstract class CUITreeNode : TreeNode
	{
		/// <summary>
		/// True while Nodes holds only the placeholder from createLazyNode. exitLazyLoadMode clears
		/// it before populating, so a second call during population does nothing.
		/// </summary>
		protected bool mLazyLoad;

		/// <summary>
		/// Stays Unknown for nodes built with the parameterless constructor. Delete checks it for
		/// LispFile to raise an extra modified flag.
		/// </summary>
		protected NodeTypes mNodeType;

		/// <summary>
		/// Owning customization section. Its ReadOnly flag gates every editing path here, so the
		/// methods that read it need a node built with the full constructor.
		/// </summary>
		protected CustomizationSection mCUIFile;

		/// <summary>
		/// Command-list drop rules keyed by the exact runtime type of the target node.
		/// OnCommandListDragOver and IsPasteAllowed compare with GetType() equality, so a subclass
		/// of a listed type finds no entry. A Stop entry counts as refusal, and those two methods
		/// treat every other DropType the same way.
		/// </summary>
		internal static DropPlayloadType[] mAllowedCommandListDropTypes = new DropPlayloadType[]
		{
			new DropPlayloadType(typeof(CUIMenuItemNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIMenuItemSeparatorNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIMenuNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUISubMenuNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIShortcutMenuNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIToolbarNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIToolbarFlyoutNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIToolbarItemNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIToolbarControlNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIToolbarItemSeparatorNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIMouseButtonNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIMouseClickNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUITabletButtonNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUITabletMenuColumnNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUITabletMenuRowNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUITabletClickNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIShortcutKeyNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIShortcutKeysNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIScreenMenuNode), AllowedDropType.Stop),
			new DropPlayloadType(typeof(CUIScreenMenuLineNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIImageMenuNode), AllowedDropType.Stop),
			new DropPlayloadType(typeof(CUIImageSlideNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIDoubleClickActionNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIDoubleClickCmdNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIPanelRowNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIPanelItemNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIPanelFlyoutNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIPanelItemSeparatorNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIPanelControlNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRootRibbonPanelsNode), AllowedDropType.Stop),
			new DropPlayloadType(typeof(CUIRibbonPanelSourceNode), AllowedDropType.Stop),
			new DropPlayloadType(typeof(CUIRibbonRowNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonRowPanelNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonFoldPanelNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonItemNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIRibbonItemSeparatorNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonCommandButtonNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonToggleButtonNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonButtonNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonControlNode), AllowedDropType.Sibling),
			new DropPlayloadType(typeof(CUIRibbonDialogBoxLauncherNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonSplitButtonCommandNode), AllowedDropType.Both),
			new DropPlayloadType(typeof(CUIQATToolbarNode), AllowedDropType.Child)
		};

		/// <summary>
		/// Leaves the section, tag and label unset; only the node type is given a value.
		/// </summary>
		public CUITreeNode()
		{
			mNodeType = NodeTypes.Unknown;
		}

		/// <summary>
		/// The image index is used for both the normal and the selected image. The label is looked
		/// up through LocalResources only when isResourceId is true. A null or empty label leaves
		/// Text at its TreeNode default.
		/// </summary>
		protected CUITreeNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex, string labelOrResourceId, bool isResourceId)
		{
			mCUIFile = cuiFile;
			Tag = tag;
			mNodeType = nodeType;
			SelectedImageIndex = (ImageIndex = (int)imageIndex);
			if (labelOrResourceId != null && 0 < labelOrResourceId.Length)
			{
				Text = (isResourceId ? LocalResources.GetString(labelOrResourceId) : labelOrResourceId);
			}
		}

		/// <summary>
		/// Sets e.Effect for a drag over this node. Command-list data is handed to
		/// OnCommandListDragOver with the incoming effect passed by ref, so the effect is either
		/// kept or cleared. For dragged tree nodes, the first matching entry in this node's payload
		/// table decides. Stop clears the effect. Both lets the parent veto. Sibling and Child keep
		/// the effect the caller already put in e. Any other payload, a missing table or no
		/// matching entry ends in None.
		/// </summary>
		internal virtual void OnDragOver(DragEventArgs e)
		{
			if (mCUIFile.ReadOnly)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			// Command lists are checked before tree nodes, so a payload that carries both is
			// judged as a command list.
			object data = e.Data.GetData(typeof(CommandList));
			if (data != null)
			{
				DragDropEffects effect = e.Effect;
				OnCommandListDragOver(data as CommandList, ref effect);
				e.Effect = effect;
				return;
			}
			data = e.Data.GetData(typeof(MultiSelectTreeview.DragDropNodes));
			if (data != null)
			{
				MultiSelectTreeview.DragDropNodes dragDropNodes = (MultiSelectTreeview.DragDropNodes)data;
				DropPlayloadType[] allowedDragDropPayLoadTypes = GetAllowedDragDropPayLoadTypes();
				if (allowedDragDropPayLoadTypes != null)
				{
					// Walks from the dragged node's own type up through its base types, so an
					// entry for a base type covers its subclasses and a more derived entry is
					// found first. For example, a dragged node whose own type is not listed but
					// whose base class is listed as Sibling keeps the incoming effect.
					for (Type type = dragDropNodes.PointOfDrag.GetType(); type != null; type = type.BaseType)
					{
						foreach (DropPlayloadType dropPlayloadType in allowedDragDropPayLoadTypes)
						{
							if (dropPlayloadType.NodeType == type)
							{
								if (dropPlayloadType.DropType == AllowedDropType.Stop)
								{
									e.Effect = DragDropEffects.None;
								}
								else if (dropPlayloadType.DropType == AllowedDropType.Both && Parent != null && Parent is CUITreeNode && !((CUITreeNode)Parent).IsChildAcceptableByParent(dragDropNodes.PointOfDrag))
								{
									e.Effect = DragDropEffects.None;
								}
								// Returning here leaves e.Effect as set by the caller for Sibling,
								// Child and accepted Both entries.
								return;
							}
						}
					}
				}
			}
			// Reached when the payload is unknown, the node has no table, or no type in the
			// dragged node's chain is listed.
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Default parent check used for Both-type drops; container subclasses override it to turn
		/// down particular children.
		/// </summary>
		protected virtual bool IsChildAcceptableByParent(TreeNode childNode)
		{
			return true;
		}

		/// <summary>
		/// Keeps the effect only when this node's exact type has a non-Stop entry in the static
		/// table and at least one list entry is a menu macro or a ribbon control; in every other
		/// case the effect becomes None. An empty list therefore gives None. Example: a target with
		/// a Sibling entry and a list of one macro entry returns at the inner loop with the effect
		/// unchanged.
		/// </summary>
		internal virtual void OnCommandListDragOver(CommandList cmdList, ref DragDropEffects effect)
		{
			if (cmdList == null || mCUIFile.ReadOnly)
			{
				effect = DragDropEffects.None;
				return;
			}
			Type type = GetType();
			foreach (DropPlayloadType dropPlayloadType in mAllowedCommandListDropTypes)
			{
				if (dropPlayloadType.NodeType != type || dropPlayloadType.DropType == AllowedDropType.Stop)
				{
					continue;
				}
				foreach (CommandListEntry item in cmdList)
				{
					// A single qualifying entry is enough to accept the whole list.
					if (item.isMenuMacro || item.IsRibbonControl)
					{
						return;
					}
				}
				// After the matching type row has been checked without a qualifying entry, the
				// loop stops and falls through to None.
				break;
			}
			effect = DragDropEffects.None;
		}

		/// <summary>
		/// Reads the public field AllowedDragDropPayLoadTypes of the runtime type, or of the
		/// nearest base type that declares it. GetField without binding flags does not return
		/// static fields declared on a base type, so the loop climbs BaseType explicitly.
		/// GetValue(this) serves both static and instance fields. The result is null when no type
		/// declares the field or when its value is not a DropPlayloadType[].
		/// </summary>
		internal virtual DropPlayloadType[] GetAllowedDragDropPayLoadTypes()
		{
			Type objectType = GetType();
			FieldInfo fieldInfo = objectType.GetField("AllowedDragDropPayLoadTypes");
			while (fieldInfo == null && objectType.BaseType != null)
			{
				fieldInfo = objectType.BaseType.GetField("AllowedDragDropPayLoadTypes");
				objectType = objectType.BaseType;
			}
			if (fieldInfo != null)
			{
				return fieldInfo.GetValue(this) as DropPlayloadType[];
			}
			return null;
		}

		/// <summary>
		/// Default clone hook returns null. Containers override it, and child nodes reach the
		/// parent's override through parentHandleCloning.
		/// </summary>
		internal virtual object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return null;
		}

		/// <summary>
		/// Default command-list drop hook creates nothing; parentHandleCommandListDrop forwards to
		/// the parent's override.
		/// </summary>
		internal virtual TreeNode OnCommandListDrop(CommandListEntry cle, TreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			return null;
		}

		/// <summary>
		/// Default reordering hook leaves the model untouched and returns the current child
		/// collection.
		/// </summary>
		internal virtual TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return Nodes;
		}

		internal virtual TreeNodeCollection OnReorderingNodes(CustomizationCollection nodes, TreeNode insertionNode, bool insertAfter)
		{
			return Nodes;
		}

		/// <summary>
		/// Nodes of these exact types cannot be dragged, copied or duplicated. Array.IndexOf
		/// compares Type objects by equality, so subclasses of listed types stay draggable.
		/// </summary>
		internal virtual bool IsStartDragAllowed()
		{
			Type[] nonDraggableTypes = new Type[28]
			{
				typeof(CUIMainCUIFileNode),
				typeof(CUILegacyNode),
				typeof(CUILispFilesNode),
				typeof(CUIWorkspacesNode),
				typeof(CUIMenusNode),
				typeof(CUIToolbarsNode),
				typeof(CUIImageMenusNode),
				typeof(CUIShortcutMenusNode),
				typeof(CUIMouseButtonsNode),
				typeof(CUIMouseClickNode),
				typeof(CUIKeyboardShortCutsNode),
				typeof(CUIShortcutKeysNode),
				typeof(CUITemporaryOverridesNode),
				typeof(CUILispFilesNode),
				typeof(CUITabletMenusNode),
				typeof(CUITabletMenuRowNode),
				typeof(CUITabletButtonsNode),
				typeof(CUITabletClickNode),
				typeof(CUIScreenMenusNode),
				typeof(CUIImageMenusNode),
				typeof(CUIDoubleClickActionsNode),
				typeof(CUIPanelsNode),
				typeof(CUIPanelSeparatorNode),
				typeof(CUIRootRibbonPanelsNode),
				typeof(CUIRootRibbonTabsNode),
				typeof(CUIRootRibbonNode),
				typeof(CUIRibbonContextualTabStatesNode),
				typeof(CUIQATToolbarsNode)
			};
			Type type = GetType();
			// An exact type match makes the node non-draggable; any other type is allowed.
			if (Array.IndexOf(nonDraggableTypes, type) >= 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Moves movedItems inside container so that they land before the anchor element, then
		/// rebuilds this node's children in the container's new order. The anchor is insertionNode
		/// itself, or its next sibling when insertAfter is true; a null anchor is passed as null.
		/// When the anchor is one of the moved items, nothing changes. Example: moving A after C in
		/// [A, B, C] finds C.NextNode null and calls MoveItems with a null anchor.
		/// </summary>
		internal TreeNodeCollection reOrderingNodes(IList container, ArrayList movedItems, TreeNode insertionNode, bool insertAfter)
		{
			TreeNode nextNode = getInsertionNode(insertionNode, insertAfter);
			if (nextNode == null || !movedItems.Contains(nextNode.Tag))
			{
				// For CustomizationCollection containers, the move is bracketed by BeginUpdate and
				// EndUpdate.
				if (container is CustomizationCollection)
				{
					((CustomizationCollection)container).BeginUpdate();
				}
				((ElementBase)CUIFile).CustomizationSection.MoveItems(container, container, (nextNode != null) ? (nextNode.Tag as CustomizationElement) : null, movedItems);
				if (container is CustomizationCollection)
				{
					((CustomizationCollection)container).EndUpdate();
				}
				// Rebuilds the child TreeNodes to match the container's order after the move.
				reOrderNode(container);
			}
			return Nodes;
		}

		/// <summary>
		/// Clones a macro through the section. When the clone is a different object, or its
		/// parent's name differs from the source's, small and large image references that
		/// BitmapCache does not accept as resource ids are cleared to null. If CloneMenuMacro
		/// returns the source object itself under the same parent name, its images are left alone.
		/// </summary>
		protected static MenuMacro cloneMenuMacro(CustomizationSection cuiFile, MenuMacro menuMacro)
		{
			MenuMacro clonedMacro = cuiFile.CloneMenuMacro(menuMacro, false);
			if (!(clonedMacro.Parent.Name == menuMacro.Parent.Name) || clonedMacro != menuMacro)
			{
				if (!Util.IsEmpty(clonedMacro.macro.SmallImage) && !BitmapCache.isValidResourceId(clonedMacro.macro.SmallImage))
				{
					clonedMacro.macro.SmallImage = null;
				}
				if (!Util.IsEmpty(clonedMacro.macro.LargeImage) && !BitmapCache.isValidResourceId(clonedMacro.macro.LargeImage))
				{
					clonedMacro.macro.LargeImage = null;
				}
			}
			return clonedMacro;
		}

		internal bool IsLazyLoaded => mLazyLoad;

		/// <summary>
		/// Only the expanding node itself loads its children; expand events for other nodes are
		/// ignored.
		/// </summary>
		internal void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			if (mLazyLoad && e.Node == this)
			{
				exitLazyLoadMode();
			}
		}

		/// <summary>
		/// Clears the flag first, then drops the placeholder children and fills Nodes through
		/// PopulateChildNodes, showing a wait cursor meanwhile. Calling it on a node that is not
		/// lazy does nothing.
		/// </summary>
		internal void exitLazyLoadMode()
		{
			if (mLazyLoad)
			{
				mLazyLoad = false;
				Nodes.Clear();
				Cursor.Current = Cursors.WaitCursor;
				PopulateChildNodes();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Adds one placeholder child so that the TreeView shows the node as expandable. It does
		/// not set mLazyLoad; the caller must set it.
		/// </summary>
		internal void createLazyNode()
		{
			CUILabelTreeNode labelNode = new CUILabelTreeNode();
			Nodes.Add(labelNode);
		}

		/// <summary>
		/// Overrides build the child nodes for Tag; the base adds nothing.
		/// </summary>
		internal virtual void PopulateChildNodes()
		{
		}

		/// <summary>
		/// With force on a lazy node, population goes through exitLazyLoadMode so the placeholder
		/// is removed first. Otherwise PopulateChildNodes is called directly, even on a lazy node.
		/// With force, each resulting child then leaves lazy mode too, so two levels get built;
		/// each child must be a CUITreeNode for that cast.
		/// </summary>
		internal void PopulateChildNodes(bool forceExitLazyMode)
		{
			if (forceExitLazyMode && mLazyLoad)
			{
				exitLazyLoadMode();
			}
			else
				PopulateChildNodes();
			if (forceExitLazyMode)
			{
				foreach (object childNode in Nodes)
				{
					((CUITreeNode)childNode).exitLazyLoadMode();
				}
			}
		}

		/// <summary>
		/// Rebuilds the subtree from scratch and expands it. Nodes is cleared before the forced
		/// population, so nothing already present survives.
		/// </summary>
		internal virtual void rePopulateChildNodes()
		{
			Nodes.Clear();
			PopulateChildNodes(forceExitLazyMode: true);
			Expand();
		}

		/// <summary>
		/// Returns false for read-only files and when OnDeleteElement declines, which the base
		/// version always does. On success, the tagged element is marked modified, LispFile nodes
		/// also flag the menu group with collection value 17, and the node leaves its parent. A
		/// node without a parent still returns true but stays in place.
		/// </summary>
		public bool Delete()
		{
			if (mCUIFile.ReadOnly)
			{
				return false;
			}
			if (OnDeleteElement())
			{
				if (Tag is ElementBase)
				{
					((ElementBase)Tag).SetIsModified();
				}
				if (mNodeType == NodeTypes.LispFile)
				{
					mCUIFile.MenuGroup.SetModifiedItems((MenuGroup.ItemsCollection)17);
				}
				if (Parent != null)
				{
					Parent.Nodes.Remove(this);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Deletes the subtree bottom-up, then the node itself.
		/// </summary>
		public bool DeleteTree()
		{
			if (mCUIFile.ReadOnly)
			{
				return false;
			}
			int index = 0;
			// The index only advances when a child refuses, because a successful delete removes
			// that child and shifts the next one into the same slot. Example: [A, B, C] with B
			// refusing: A goes at index 0, B fails and index becomes 1, C goes, Count is 1 and the
			// loop ends.
			while (Nodes.Count > index)
			{
				if (!((CUITreeNode)Nodes[index]).DeleteTree())
				{
					index++;
				}
			}
			// Called even when some children remained; the node's own OnDeleteElement decides.
			return Delete();
		}

		/// <summary>
		/// Opens find in the shared dialog, scoped to this node's TreeView.
		/// </summary>
		protected void cm_Find(object sender, EventArgs e)
		{
			MainForm.mainTab.doFindReplace2(TreeView, isReplace: false);
		}

		protected void cm_Replace(object sender, EventArgs e)
		{
			MainForm.mainTab.doFindReplace2(TreeView, isReplace: true);
		}

		/// <summary>
		/// Needs a saved file name, otherwise shows a prompt. The file is opened as a partial
		/// document, attached to the main customization file, and the main file's header is marked
		/// modified; a null document changes nothing.
		/// </summary>
		protected void cm_LoadFileAsPartial(object sender, EventArgs e)
		{
			if (mCUIFile.CUIFileName == null)
			{
				MainForm.ShowAlert(LocalResources.GetString("MSG_PleaseSaveCUIFirst"));
				return;
			}
			Document partialDoc = Document.OpenFileForPartial(mCUIFile.CUIFileName, false);
			if (partialDoc != null)
			{
				Document.MainCuiDoc.CUIFile.AddPartialMenu(partialDoc.CUIFile);
				Document.MainCuiDoc.CUIFile.SetHeaderSectionIsModified();
			}
		}

		/// <summary>
		/// Adds a separator only after existing items, so a menu never starts with one.
		/// </summary>
		protected void addMenuItemSeparator(ContextMenuStrip cm)
		{
			if (0 < cm.Items.Count)
			{
				cm.Items.Add("-");
			}
		}

		/// <summary>
		/// Resolves the label from resources, then builds the item through addMenuItemEx.
		/// </summary>
		protected ToolStripMenuItem addMenuItem(ContextMenuStrip cm, string resName, EventHandler handler, bool enable)
		{
			return addMenuItemEx(cm, LocalResources.GetString(resName), handler, enable);
		}

		/// <summary>
		/// Creates the item without an image and appends it to cm.
		/// </summary>
		protected ToolStripMenuItem addMenuItemEx(ContextMenuStrip cm, string text, EventHandler handler, bool enable)
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(text, (Image)null, handler);
			menuItem.Enabled = enable;
			cm.Items.Add(menuItem);
			return menuItem;
		}

		protected ToolStripMenuItem addMenuItem(ContextMenuStrip cm, string resName, EventHandler handler)
		{
			return addMenuItem(cm, resName, handler, enable: true);
		}

		/// <summary>
		/// The item is enabled only while the file can be edited.
		/// </summary>
		protected ToolStripMenuItem addEditMenuItem(ContextMenuStrip cm, string resName, EventHandler handler)
		{
			return addMenuItem(cm, resName, handler, IsEditEnable);
		}

		/// <summary>
		/// Each item is enabled only when its handler is not null and the file is editable.
		/// useRemoveString swaps the delete label for the remove-command label.
		/// </summary>
		protected void addContextMenuRenameDeleteNoSeparator(ContextMenuStrip cm, EventHandler ren, EventHandler del, bool useRemoveString)
		{
			addMenuItem(cm, "CM_Rename", ren, ren != null && IsEditEnable);
			if (useRemoveString)
			{
				addMenuItem(cm, "CM_Remove_Command", del, del != null && IsEditEnable);
			}
			else
			{
				addMenuItem(cm, "CM_Delete", del, del != null && IsEditEnable);
			}
		}

		/// <summary>Rename and Delete, run by the node's own rename and remove.</summary>
		protected void addContextMenuRenameDelete(ContextMenuStrip cm) => addContextMenuRenameDelete(cm, cm_Rename_Click, cm_Remove_Click, false);

		/// <summary>
		/// Same as the four-argument overload, using the delete label.
		/// </summary>
		protected void addContextMenuRenameDelete(ContextMenuStrip cm, EventHandler ren, EventHandler del) => addContextMenuRenameDelete(cm, ren, del, false);

		/// <summary>
		/// Puts a separator before the rename and delete items when the menu already has items.
		/// </summary>
		protected void addContextMenuRenameDelete(ContextMenuStrip cm, EventHandler ren, EventHandler del, bool useRemoveString)
		{
			addMenuItemSeparator(cm);
			addContextMenuRenameDeleteNoSeparator(cm, ren, del, useRemoveString);
		}

		/// <summary>
		/// Find is always enabled. Replace is added only when the tree sits in a TreeViewControl
		/// hosted by a CustomizeTreeView, and then only while the file is editable.
		/// </summary>
		protected void addContextMenuFindReplace(ContextMenuStrip cm)
		{
			addMenuItemSeparator(cm);
			addMenuItem(cm, "CM_Find", new EventHandler(cm_Find));
			if ((MSTreeView.Parent as TreeViewControl).Parent is CustomizeTreeView)
			{
				addMenuItem(cm, "CM_Replace", new EventHandler(cm_Replace), IsEditEnable);
			}
		}

		/// <summary>
		/// Duplicate and Copy appear only for draggable nodes. Paste is always listed but enabled
		/// only when IsPasteAllowed and IsEditEnable both hold.
		/// </summary>
		protected void addContextMenuDuplicateCopyPaste(ContextMenuStrip cm)
		{
			addMenuItemSeparator(cm);
			if (IsStartDragAllowed())
			{
				addMenuItem(cm, "CM_Duplicate", cm_Duplicate_Click, IsEditEnable);
				addMenuItem(cm, "CM_Copy", cm_Copy_Click, enable: true);
			}
			addMenuItem(cm, "CM_Paste", cm_Paste_Click, IsPasteAllowed() && IsEditEnable);
		}

		/// <summary>
		/// Paste is allowed only when every non-null item in the shared copy buffer fits here and
		/// the file is editable; an empty or all-null buffer depends on editability alone. A
		/// CommandListEntry needs this node's exact type in the static table with a non-Stop entry.
		/// Any other item needs its exact runtime type in this node's payload table with any
		/// DropType, and no base-type walk is made. Example: a buffer holding one node whose type
		/// is listed as Sibling is accepted when the file is editable.
		/// </summary>
		internal virtual bool IsPasteAllowed()
		{
			bool allowed = true;
			foreach (object copiedItem in MainForm.mainTab.mCopiedItems)
			{
				if (copiedItem == null)
				{
					continue;
				}
				if (copiedItem is CommandListEntry)
				{
					Type type = GetType();
					bool dropAccepted = false;
					foreach (DropPlayloadType dropPlayloadType in mAllowedCommandListDropTypes)
					{
						if (dropPlayloadType != null && dropPlayloadType.NodeType == type && dropPlayloadType.DropType != AllowedDropType.Stop)
						{
							dropAccepted = true;
							break;
						}
					}
					if (!dropAccepted)
					{
						allowed = false;
						break;
					}
					continue;
				}
				Type itemType = copiedItem.GetType();
				DropPlayloadType[] allowedDragDropPayLoadTypes = GetAllowedDragDropPayLoadTypes();
				if (allowedDragDropPayLoadTypes == null)
				{
					allowed = false;
					break;
				}
				bool typeMatched = false;
				foreach (DropPlayloadType dropPlayloadType in allowedDragDropPayLoadTypes)
				{
					if (dropPlayloadType.NodeType == itemType)
					{
						typeMatched = true;
						break;
					}
				}
				if (!typeMatched)
				{
					allowed = false;
					break;
				}
			}
			return allowed && IsEditEnable;
		}

		internal bool IsCopyAllowed()
		{
			return IsStartDragAllowed();
		}

		internal bool IsDuplicateAllowed()
		{
			if (IsStartDragAllowed())
			{
				return IsEditEnable;
			}
			return false;
		}

		/// <summary>
		/// Overwrites the shared copy buffer with the ordered selection, then duplicates from that
		/// buffer, so a later Paste reuses what was duplicated.
		/// </summary>
		internal void cm_Duplicate_Click(object sender, EventArgs e)
		{
			MainForm.mainTab.mCopiedItems.Clear();
			MainForm.mainTab.mCopiedItems.AddRange(MSTreeView.GetOrderedSelection());
			MSTreeView.duplicateTreeNode(MainForm.mainTab.mCopiedItems);
		}

		/// <summary>
		/// Stores the ordered selection in the shared buffer; nothing is copied until paste.
		/// </summary>
		internal void cm_Copy_Click(object sender, EventArgs e)
		{
			MainForm.mainTab.mCopiedItems.Clear();
			MainForm.mainTab.mCopiedItems.AddRange(MSTreeView.GetOrderedSelection());
		}

		/// <summary>
		/// Pastes into this node rather than into its parent.
		/// </summary>
		internal virtual void cm_Paste_Click(object sender, EventArgs e)
		{
			DoPaste(sender, e, bOnParent: false);
		}

		/// <summary>
		/// The type of the first buffer item decides the path. For command entries, every item is
		/// cast to CommandListEntry, so the buffer must hold only entries; they are then dropped as
		/// one CommandList onto this node. For tree nodes, bOnParent pastes into CUIParent using
		/// this node as the position; otherwise it pastes into this node.
		/// </summary>
		protected void DoPaste(object sender, EventArgs e, bool bOnParent)
		{
			if (MainForm.mainTab.mCopiedItems.Count == 0)
			{
				return;
			}
			if (MainForm.mainTab.mCopiedItems[0] is CommandListEntry)
			{
				CommandList commandList = new CommandList();
				IList mCopiedItems = MainForm.mainTab.mCopiedItems;
				foreach (object item in mCopiedItems)
				{
					commandList.Add((CommandListEntry)item);
				}
				MSTreeView.DropCommandEntries(this, commandList);
			}
			if (MainForm.mainTab.mCopiedItems[0] is CUITreeNode)
			{
				if (bOnParent)
				{
					MSTreeView.pasteTreeNode(CUIParent, MainForm.mainTab.mCopiedItems, this);
				}
				else
				{
					MSTreeView.pasteTreeNode(MainForm.mainTab.mCopiedItems, this);
				}
			}
		}

		/// <summary>
		/// The base refuses deletion. Subclasses that can delete their element override it and
		/// return true after removing it from the model.
		/// </summary>
		protected virtual bool OnDeleteElement()
		{
			return false;
		}

		/// <summary>
		/// Deletable only when every descendant is deletable, the runtime type overrides
		/// OnDeleteElement, the file is not read-only and it is not the enterprise file. GetMethod
		/// with Instance|NonPublic returns the most derived override, so DeclaringType shows
		/// whether an override exists. A childless node without an override is never deletable.
		/// </summary>
		internal virtual bool IsDeleteable()
		{
			foreach (object node in Nodes)
			{
				if (!((CUITreeNode)node).IsDeleteable())
				{
					return false;
				}
			}
			if (GetType().GetMethod("OnDeleteElement", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(CUITreeNode) && !mCUIFile.ReadOnly && mCUIFile != Document.EnterpriseCUIFile)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Renameable when the runtime type overrides setNewName, found the same way as in
		/// IsDeleteable, and the file is neither read-only nor the enterprise file.
		/// </summary>
		internal virtual bool IsRenameable()
		{
			if (GetType().GetMethod("setNewName", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(CUITreeNode) && !mCUIFile.ReadOnly)
			{
				return mCUIFile != Document.EnterpriseCUIFile;
			}
			return false;
		}

		/// <summary>
		/// The flags passed depend on the tree's currently selected node, not on this node. Menus
		/// and submenus count as pop menus; menu, toolbar and panel items and LISP file nodes count
		/// as pop menu items; everything else passes neither flag.
		/// </summary>
		protected virtual void cm_Remove_Click(object sender, EventArgs e)
		{
			if (MSTreeView.SelectedNode is CUIMenuNode || MSTreeView.SelectedNode is CUIMenusNode || MSTreeView.SelectedNode is CUISubMenuNode)
			{
				MSTreeView.RemoveSelectedNodes(isPopMenu: true, isPopMenuItem: false);
			}
			else if (MSTreeView.SelectedNode is CUIMenuItemNode || MSTreeView.SelectedNode is CUIToolbarItemNode || MSTreeView.SelectedNode is CUIPanelItemNode || MSTreeView.SelectedNode is CUILispFileNode)
			{
				MSTreeView.RemoveSelectedNodes(isPopMenu: false, isPopMenuItem: true);
			}
			else
			{
				MSTreeView.RemoveSelectedNodes(isPopMenu: false, isPopMenuItem: false);
			}
		}

		/// <summary>
		/// The search includes this node itself and uses IsAssignableFrom, so subclasses of
		/// ancestorType match too. It returns null when no node up to the root fits.
		/// </summary>
		protected TreeNode GetAncestorOfType(Type ancestorType)
		{
			for (TreeNode node = this; node != null; node = node.Parent)
			{
				if (ancestorType.IsAssignableFrom(node.GetType()))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Creates a shortcut menu when this node sits under the shortcut menus branch, and a
		/// regular menu otherwise.
		/// </summary>
		protected virtual void cm_NewMenu_Click(object sender, EventArgs e)
		{
			OnNewMenu(GetAncestorOfType(typeof(CUIShortcutMenusNode)) != null);
		}

		/// <summary>
		/// Returns the first direct child that is ancestorType or a subclass. Every node in the
		/// collection is cast to CUITreeNode.
		/// </summary>
		protected CUITreeNode FindNodeOfType(Type nodeType, TreeNodeCollection nodes)
		{
			foreach (CUITreeNode node in nodes)
			{
				if (nodeType.IsAssignableFrom(node.GetType()))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the node tagged with the menu group's PopMenus collection, then searches its
		/// siblings, or the tree roots when it has no parent, for the menus node. The PopMenus node
		/// must be present in the tree.
		/// </summary>
		protected CUITreeNode GetMenusNode()
		{
			TreeNode popMenusNode = MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.PopMenus);
			TreeNodeCollection siblingNodes = null;
			siblingNodes = ((popMenusNode.Parent != null) ? popMenusNode.Parent.Nodes : popMenusNode.TreeView.Nodes);
			return (CUIMenusNode)FindNodeOfType(typeof(CUIMenusNode), siblingNodes);
		}

		/// <summary>
		/// Same starting point as GetMenusNode, but returns the shortcut menus sibling.
		/// </summary>
		protected CUITreeNode GetShortcutMenusNode()
		{
			TreeNode popMenusNode = MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.PopMenus);
			TreeNodeCollection siblingNodes = null;
			siblingNodes = ((popMenusNode.Parent != null) ? popMenusNode.Parent.Nodes : popMenusNode.TreeView.Nodes);
			return (CUIShortcutMenusNode)FindNodeOfType(typeof(CUIShortcutMenusNode), siblingNodes);
		}

		/// <summary>
		/// Direct cast: the node tagged with the Toolbars collection must be a CUIToolbarsNode, or
		/// null when it is not found.
		/// </summary>
		protected CUITreeNode GetToolbarsNode()
		{
			return (CUIToolbarsNode)MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.Toolbars);
		}

		protected CUITreeNode GetQATToolbarsNode()
		{
			// Uses as, so a missing or differently typed node yields null.
			return MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.QuickAccessToolbars) as CUIQATToolbarsNode;
		}

		protected CUITreeNode GetPanelsNode()
		{
			return (CUIPanelsNode)MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.DashboardPanelSet.Panels);
		}

		protected CUITreeNode GetRibbonPanelsNode()
		{
			return (CUIRootRibbonPanelsNode)MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources);
		}

		protected CUITreeNode GetRibbonTabsNode()
		{
			return (CUIRootRibbonTabsNode)MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.RibbonRoot.RibbonTabSources);
		}

		protected CUITreeNode GetDoubleClickActionsNode()
		{
			return (CUIDoubleClickActionsNode)MSTreeView.FindTreeNodeTag(CUIFile.MenuGroup.DoubleClickActions);
		}

		/// <summary>
		/// Exits lazy mode on the target container before creating the menu; a later expand would
		/// clear Nodes and so drop the node inserted here. A null menu from the section ends the
		/// method with no tree change. Only regular menus are added to workspaces. The new node is
		/// appended last, scrolled into view and put into rename.
		/// </summary>
		protected void OnNewMenu(bool shortcut)
		{
			CustomizationSection cuiFile = CUIFile;
			CUIMenuNode menuNode = null;
			if (shortcut)
			{
				CUITreeNode shortcutMenusNode = GetShortcutMenusNode();
				shortcutMenusNode.exitLazyLoadMode();
				PopMenu shortcutMenu = cuiFile.CreateShortcutMenu();
				if (shortcutMenu == null)
				{
					return;
				}
				menuNode = new CUIShortcutMenuNode(shortcutMenu, cuiFile);
				shortcutMenusNode.Expand();
				TreeNodeCollection nodes = shortcutMenusNode.Nodes;
				// Passing the last child appends, and an empty collection inserts at index 0.
				insertAfterNode(nodes, menuNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			}
			else
			{
				CUITreeNode menusNode = GetMenusNode();
				menusNode.exitLazyLoadMode();
				PopMenu popMenu = cuiFile.CreatePopMenu(true);
				if (popMenu == null)
				{
					return;
				}
				addToWorkspaces(popMenu);
				menuNode = new CUIMenuNode(popMenu, cuiFile, null);
				menusNode.Expand();
				TreeNodeCollection nodes = menusNode.Nodes;
				insertAfterNode(nodes, menuNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			}
			menuNode.EnsureVisible();
			startLabelEdit(menuNode);
		}

		/// <summary>
		/// Creates a visible toolbar that is added to workspaces, then starts its rename.
		/// </summary>
		protected void cm_NewToolbar_Click(object sender, EventArgs e)
		{
			CUIToolbarNode toolbarNode = createNewToolbar(hide: false);
			toolbarNode.EnsureVisible();
			startLabelEdit(toolbarNode);
		}

		protected void cm_NewQATToolbar_Click(object sender, EventArgs e)
		{
			CUIQATToolbarNode qatToolbarNode = createNewQATToolbar(hide: false);
			qatToolbarNode.EnsureVisible();
			startLabelEdit(qatToolbarNode);
		}

		/// <summary>
		/// The new panel's children are built before rename starts.
		/// </summary>
		protected void cm_NewPanel_Click(object sender, EventArgs e)
		{
			CUIPanelNode panelNode = createNewPanel();
			panelNode.EnsureVisible();
			panelNode.PopulateChildNodes();
			startLabelEdit(panelNode);
		}

		/// <summary>
		/// Only toolbar and dashboard panel nodes can be copied. After confirmation, the selection
		/// replaces the shared buffer and is pasted under the Ribbon Panels node of the tree on the
		/// active tab. Tabs other than Customize and Transfer leave only the buffer changed.
		/// </summary>
		protected void cm_CopyToRibbonPanels_Click(object sender, EventArgs e)
		{
			bool isCopyable = NodeType == NodeTypes.ToolBar || NodeType == NodeTypes.Panel;
			if (isCopyable)
			{
				// The same confirmation dialog is used with its InterfaceElements text set to the
				// dashboard panel wording for panels or the toolbar wording for toolbars.
				int result = ((NodeType != NodeTypes.ToolBar) ? Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), Autodesk.AutoCAD.Internal.AcadTaskDialogs.CustomizationComfirmCopytoRibbonPanels, new Dictionary<string, string>
				{
					{
						"InterfaceElements",
						LocalAPIResources.GetString("TaskDialog_DashboardPanel")
					}
				}).Show(MainForm.mainTab.Handle) : Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), Autodesk.AutoCAD.Internal.AcadTaskDialogs.CustomizationComfirmCopytoRibbonPanels, new Dictionary<string, string>
				{
					{
						"InterfaceElements",
						LocalAPIResources.GetString("TaskDialog_Toolbar")
					}
				}).Show(MainForm.mainTab.Handle));
				// Any dialog result other than 6 cancels the copy.
				if (result != 6)
				{
					return;
				}
				// The buffer is replaced before the target is found, so it keeps the selection
				// even if no Ribbon Panels node turns up.
				MainForm.mainTab.mCopiedItems.Clear();
				MainForm.mainTab.mCopiedItems.AddRange(MSTreeView.GetOrderedSelection());
				if (MainForm.mainTab.mCopiedItems.Count == 0)
				{
					return;
				}
				MainForm mainTab = MainForm.mainTab;
				MainForm.TabPageIndex selectedTab = mainTab.SelectedTab;
				TreeViewControl treeViewControl = null;
				if (selectedTab == MainForm.TabPageIndex.CustomizeTab)
				{
					CustomizeTreeView theCustomizeTreeView = mainTab.TheCustomizeTreeView;
					if (theCustomizeTreeView == null)
					{
						return;
					}
					treeViewControl = theCustomizeTreeView.TreeViewControl;
				}
				else if (selectedTab == MainForm.TabPageIndex.TransferTab)
				{
					// Uses the left transfer tree when this node's file is that tree's main file,
					// otherwise the right tree.
					TransferTreeView transferTreeView = ((CUIFile == mainTab.getLeftTransferTreeView.MainCUIFile) ? mainTab.getLeftTransferTreeView : mainTab.getRightTransferTreeView);
					if (transferTreeView == null)
					{
						return;
					}
					treeViewControl = transferTreeView.TreeViewControl;
				}
				if (treeViewControl != null)
				{
					MultiSelectTreeview treeView = treeViewControl.TreeView;
					if (treeView != null)
					{
						CUITreeNode ribbonPanelsNode = null;
						if (selectedTab == MainForm.TabPageIndex.CustomizeTab)
						{
							if (treeView.Nodes.Count == 0)
							{
								return;
							}
							CUIMainCUIFileNode mainFileNode = treeView.Nodes[0] as CUIMainCUIFileNode;
							if (mainFileNode == null)
							{
								return;
							}
							// Finds the ribbon root and its Ribbon Panels child by their localized
							// labels, so the match follows the current resource strings. Only the
							// ribbon root leaves lazy mode here.
							foreach (TreeNode rootNode in mainFileNode.Nodes)
							{
								if (!(rootNode.Text == LocalResources.GetString("TV_RibbonRoot")))
								{
									continue;
								}
								(rootNode as CUITreeNode).exitLazyLoadMode();
								foreach (TreeNode childNode in rootNode.Nodes)
								{
									if (childNode.Text == LocalResources.GetString("TV_RibbonPanels"))
									{
										ribbonPanelsNode = childNode as CUITreeNode;
										break;
									}
								}
								break;
							}
						}
						else if (selectedTab == MainForm.TabPageIndex.TransferTab)
						{
							// On the Transfer tab the tree roots are searched directly, and each
							// root leaves lazy mode before its label is checked, so every root
							// visited up to the match gets populated.
							foreach (TreeNode rootNode in treeView.Nodes)
							{
								(rootNode as CUITreeNode).exitLazyLoadMode();
								if (!(rootNode.Text == LocalResources.GetString("TV_RibbonRoot")))
								{
									continue;
								}
								foreach (TreeNode childNode in rootNode.Nodes)
								{
									if (childNode.Text == LocalResources.GetString("TV_RibbonPanels"))
									{
										ribbonPanelsNode = childNode as CUITreeNode;
										break;
									}
								}
								break;
							}
						}
						if (ribbonPanelsNode != null)
						{
							// The selection stays in the shared buffer after the paste.
							treeView.pasteTreeNode(MainForm.mainTab.mCopiedItems, ribbonPanelsNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Exits lazy mode on this node and the panels node before inserting. The new Panel belongs
		/// to the panels node's set. The ToolPanelRef built with position value 0 is not kept, so
		/// only its constructor's effects count. The panel node is appended last.
		/// </summary>
		internal CUIPanelNode createNewPanel()
		{
			exitLazyLoadMode();
			CUITreeNode panelsNode = GetPanelsNode();
			panelsNode.exitLazyLoadMode();
			Panel panel = new Panel(((CUIPanelsNode)panelsNode).PanelSet);
			if (panel == null)
			{
				return null;
			}
			new ToolPanelRef(new ToolPanel(mCUIFile.MenuGroup), panel, (PanelPosition)0);
			addToWorkspaces(panel);
			CUIPanelNode panelNode = new CUIPanelNode(panel, CUIFile);
			TreeNodeCollection nodes = panelsNode.Nodes;
			insertAfterNode(nodes, panelNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			return panelNode;
		}

		/// <summary>
		/// hide picks visibility value 0 and skips workspaces; otherwise value 1 is set and the
		/// toolbar joins all workspaces. addToolbarFlyout passes true, so flyout toolbars stay out
		/// of workspaces.
		/// </summary>
		internal CUIToolbarNode createNewToolbar(bool hide)
		{
			CustomizationSection cuiFile = CUIFile;
			CUITreeNode toolbarsNode = GetToolbarsNode();
			toolbarsNode.exitLazyLoadMode();
			Toolbar toolbar = new Toolbar(cuiFile.MenuGroup);
			toolbar.ToolbarVisible = (hide ? ((ToolbarVisible)0) : ((ToolbarVisible)1));
			if (toolbar == null)
			{
				return null;
			}
			if (!hide)
			{
				addToWorkspaces(toolbar);
			}
			CUIToolbarNode toolbarNode = new CUIToolbarNode(toolbar, cuiFile);
			TreeNodeCollection nodes = toolbarsNode.Nodes;
			insertAfterNode(nodes, toolbarNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			return toolbarNode;
		}

		/// <summary>
		/// The new quick access toolbar is seeded with the standard items of the current quick
		/// access toolbar whose ids are in the listed set. It is not added to workspaces here, and
		/// its child nodes are built right after insertion.
		/// </summary>
		internal CUIQATToolbarNode createNewQATToolbar(bool hide)
		{
			CustomizationSection cuiFile = CUIFile;
			CUITreeNode qatToolbarsNode = GetQATToolbarsNode();
			qatToolbarsNode.exitLazyLoadMode();
			QuickAccessToolbar toolbar = new QuickAccessToolbar(cuiFile.MenuGroup);
			if (toolbar == null)
			{
				return null;
			}
			foreach (Autodesk.Windows.RibbonItem ribbonItem in Autodesk.AutoCAD.Internal.Windows.RibbonContent.NonZeroDocQAT)
			{
				// The Id is matched with a substring test against the space-separated list.
				if (ribbonItem != null && "AcQATNew AcQATOpen AcQATSave AcQATUndo AcQATRedo AcQATPlot".Contains(ribbonItem.Id))
				{
					QuickAccessToolbarStandardItem standardItem = new QuickAccessToolbarStandardItem(toolbar);
					((RibbonItem)standardItem).Id = ribbonItem.Id;
					((RibbonItem)standardItem).Text = ribbonItem.Text;
					((RibbonItemsCollectionBase<RibbonItem>)toolbar.RibbonItems).Add(standardItem);
				}
			}
			CUIQATToolbarNode qatToolbarNode = new CUIQATToolbarNode(toolbar, cuiFile);
			TreeNodeCollection nodes = qatToolbarsNode.Nodes;
			insertAfterNode(nodes, qatToolbarNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			qatToolbarNode.PopulateChildNodes();
			return qatToolbarNode;
		}

		/// <summary>
		/// The parent PopMenu comes from Tag, or from the referenced menu when Tag is a PopMenuRef.
		/// The model index is that of the item after insertAfter, so the new reference goes before
		/// it; when there is no following node the tag is null. The node takes the submenu's
		/// generated name and goes into rename.
		/// </summary>
		protected void addSubMenu(CUITreeNode pmNode, TreeNode insertAfter)
		{
			CustomizationSection cuiFile = CUIFile;
			PopMenu parentMenu = pmNode.Tag as PopMenu;
			PopMenuRef menuRef = pmNode.Tag as PopMenuRef;
			if (menuRef != null)
			{
				parentMenu = mCUIFile.getPopMenu(menuRef.MenuReference);
			}
			PopMenu subMenu = cuiFile.CreatePopMenu(false);
			object insertionNodeTag = getInsertionNodeTag(insertAfter, insertAfter: true);
			int index = parentMenu.PopMenuItems.IndexOf(insertionNodeTag as PopMenuItemBase);
			menuRef = new PopMenuRef(subMenu, parentMenu, index);
			CUISubMenuNode subMenuNode = new CUISubMenuNode(menuRef, cuiFile);
			subMenuNode.Text = subMenu.Name;
			insertAfterNode(pmNode.Nodes, subMenuNode, insertAfter);
			subMenuNode.EnsureVisible();
			startLabelEdit(subMenuNode);
		}

		/// <summary>
		/// Starts renaming this node in place.
		/// </summary>
		internal virtual void cm_Rename_Click(object sender, EventArgs e)
		{
			startLabelEdit(this);
		}

		/// <summary>
		/// Subclasses add their own items; OnShowContextMenu follows them with Find and Replace.
		/// </summary>
		protected virtual void addContextMenuItems(ContextMenuStrip cm)
		{
		}

		protected virtual bool EnableContextMenu => true;

		/// <summary>
		/// Does nothing when the menu is disabled. While the tree overrides context menus, only the
		/// exit-workspace-mode item is shown. Otherwise the menu holds the optional load-as-partial
		/// item, the subclass items, then Find and Replace.
		/// </summary>
		public virtual void OnShowContextMenu(Point loc)
		{
			if (!EnableContextMenu)
			{
				return;
			}
			if (MSTreeView.OverrideContextMenu)
			{
				ContextMenuStrip workspaceMenu = new ContextMenuStrip();
				addEditMenuItem(workspaceMenu, "CM_ExitPopulateWorkspace", cm_ExitWorkspaceMode);
				workspaceMenu.Show(TreeView, loc);
				return;
			}
			ContextMenuStrip contextMenu = new ContextMenuStrip();
			MainForm mainTab = MainForm.mainTab;
			// Offers loading as partial only on the Transfer tab, when this node's file is one
			// side, the main customization file is the other side, and the two differ.
			if (mainTab != null && mainTab.SelectedTab == MainForm.TabPageIndex.TransferTab && Document.MainCuiDoc != null && mCUIFile != Document.MainCuiDoc.CUIFile && ((mainTab.TransferLeftMainCUIFile == mCUIFile && Document.MainCuiDoc.CUIFile == mainTab.TransferRightMainCUIFile) || (mainTab.TransferRightMainCUIFile == mCUIFile && Document.MainCuiDoc.CUIFile == mainTab.TransferLeftMainCUIFile)))
			{
				addMenuItem(contextMenu, "CM_LoadFileAsPartial", cm_LoadFileAsPartial);
			}
			addContextMenuItems(contextMenu);
			addContextMenuFindReplace(contextMenu);
			contextMenu.Show(TreeView, loc);
		}

		/// <summary>
		/// Ends workspace population mode through the main form when it exists.
		/// </summary>
		public void cm_ExitWorkspaceMode(object sender, EventArgs e)
		{
			MainForm mainTab = MainForm.mainTab;
			if (mainTab != null)
			{
				mainTab.PopuplateWorkspaceModeDone();
			}
		}

		/// <summary>
		/// Only the restore button result reloads the shipped customization file matching this
		/// file's name and copies its quick properties object types into this file's menu group.
		/// </summary>
		protected void cm_QPRestoreDefault_Click(object sender, EventArgs e)
		{
			Autodesk.Windows.TaskDialog dialog = Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), Autodesk.AutoCAD.Internal.AcadTaskDialogs.QPRestoreDefault, null);
			dialog.Callback = QPRestoreDefaultTDCallback;
			int result = dialog.Show(MainForm.mainTab.Handle);
			if (result == Autodesk.AutoCAD.Internal.AcadTaskDialogs.QPRestoreDefault_RestorQPeSettingsButon)
			{
				CustomizationSection originalSection = new CustomizationSection(UserDataUtil.GetOriginalCustomizationFile(Path.GetFileName(mCUIFile.CUIFileName)));
				CloneObjectTypes(originalSection.MenuGroup.QuickPropertiesObjectTypes, CUIFile.MenuGroup.QuickPropertiesObjectTypes);
				MainForm.mainTab.DisplayGeneralProperties();
			}
		}

		/// <summary>
		/// Ticking the verification box disables the keep-custom button, and unticking enables it
		/// again. Returning false lets the dialog carry on normally.
		/// </summary>
		private bool QPRestoreDefaultTDCallback(Autodesk.Windows.ActiveTaskDialog taskDialog, Autodesk.Windows.TaskDialogCallbackArgs args, object mpCallbackData)
		{
			if (args.Notification == Autodesk.Windows.TaskDialogNotification.VerificationClicked)
			{
				taskDialog.EnableButton(Autodesk.AutoCAD.Internal.AcadTaskDialogs.QPRestoreDefault_KeepQPCustomButon, !args.VerificationFlagChecked);
			}
			return false;
		}

		/// <summary>
		/// On result 1001, rollover tooltip object types are restored from the shipped
		/// customization file of the same name.
		/// </summary>
		protected void cm_RollOverRestoreDefault_Click(object sender, EventArgs e)
		{
			Autodesk.Windows.TaskDialog dialog = Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), Autodesk.AutoCAD.Internal.AcadTaskDialogs.RollOverRestoreDefault, null);
			dialog.Callback = RollOverRestoreDefaultTDCallback;
			int result = dialog.Show(MainForm.mainTab.Handle);
			if (result == 1001)
			{
				CustomizationSection originalSection = new CustomizationSection(UserDataUtil.GetOriginalCustomizationFile(Path.GetFileName(mCUIFile.CUIFileName)));
				CloneObjectTypes(originalSection.MenuGroup.RolloverTooltipObjectTypes, CUIFile.MenuGroup.RolloverTooltipObjectTypes);
				MainForm.mainTab.DisplayGeneralProperties();
			}
		}

		private bool RollOverRestoreDefaultTDCallback(Autodesk.Windows.ActiveTaskDialog taskDialog, Autodesk.Windows.TaskDialogCallbackArgs args, object mpCallbackData)
		{
			if (args.Notification == Autodesk.Windows.TaskDialogNotification.VerificationClicked)
			{
				taskDialog.EnableButton(Autodesk.AutoCAD.Internal.AcadTaskDialogs.RollOverRestoreDefault_KeepCustomButon, !args.VerificationFlagChecked);
			}
			return false;
		}

		/// <summary>
		/// Result 1001 copies rollover tooltip types into quick properties, and 1002 copies the
		/// reverse way; any other result changes nothing.
		/// </summary>
		protected void cm_QPSyncQuickProps_Click(object sender, EventArgs e)
		{
			MenuGroup menuGroup = CUIFile.MenuGroup;
			int result = Autodesk.Windows.TaskDialog.CreateFromFile(Autodesk.AutoCAD.Internal.AcadTaskDialogs.Source(), Autodesk.AutoCAD.Internal.AcadTaskDialogs.QPSyncWithTooptip, null).Show(MainForm.mainTab.Handle);
			if (result == 1001)
			{
				((CollectionBase)menuGroup.QuickPropertiesObjectTypes).Clear();
				CloneObjectTypes(menuGroup.RolloverTooltipObjectTypes, menuGroup.QuickPropertiesObjectTypes);
				MainForm.mainTab.DisplayGeneralProperties();
			}
			else if (result == 1002)
			{
				((CollectionBase)menuGroup.RolloverTooltipObjectTypes).Clear();
				CloneObjectTypes(menuGroup.QuickPropertiesObjectTypes, menuGroup.RolloverTooltipObjectTypes);
				MainForm.mainTab.DisplayGeneralProperties();
			}
		}

		/// <summary>
		/// Empties the target, clones each source type into it, then refreshes the main form's
		/// object type lists for the kind the target's rollover flag names. Source and target must
		/// be different collections, since clearing the target first would otherwise empty the
		/// source.
		/// </summary>
		protected void CloneObjectTypes(ObjectTypeCollection sourceCollection, ObjectTypeCollection targetCollection)
		{
			((CollectionBase)targetCollection).Clear();
			foreach (ObjectType item in (CollectionBase)sourceCollection)
			{
				targetCollection.Clone(item, null);
			}
			bool isRooloverTooltip = targetCollection.IsRooloverTooltip;
			MainForm.mainTab.resetAllLoadedCUIsObjectTypeList(isRooloverTooltip);
			MainForm.mainTab.updateObjectTypeCollectionTreeForOverrides(targetCollection);
			MainForm.mainTab.UpdateObjectTypesView();
		}

		/// <summary>
		/// Uses the Ribbon Panels node found by tag, or this node when it is that root. The new
		/// panel source gets one row, then a panel break with its slideout separator node after the
		/// row. mSetTitleToo is set before rename starts on the panel.
		/// </summary>
		protected void cm_NewRibbonPanel_Click(object sender, EventArgs e)
		{
			exitLazyLoadMode();
			CUITreeNode nodePanels = GetRibbonPanelsNode();
			if (nodePanels == null)
			{
				nodePanels = this as CUIRootRibbonPanelsNode;
			}
			if (nodePanels == null)
			{
				return;
			}
			CUIRibbonPanelSourceNode panelSourceNode = nodePanels.CreateNewRibbonSourcePanel();
			if (panelSourceNode != null)
			{
				panelSourceNode.EnsureVisible();
				panelSourceNode.CreateNewRibbonRow().EnsureVisible();
				RibbonPanelBreak panelBreak = new RibbonPanelBreak(panelSourceNode.PanelSource);
				((RibbonItemsCollectionBase<RibbonItem>)panelSourceNode.PanelSource.Items).Add(panelBreak);
				CUIRibbonPanelSlideoutSeparatorNode slideoutSeparatorNode = new CUIRibbonPanelSlideoutSeparatorNode(panelBreak, CUIFile);
				panelSourceNode.Nodes.Add(slideoutSeparatorNode);
				slideoutSeparatorNode.EnsureVisible();
				panelSourceNode.mSetTitleToo = true;
				startLabelEdit(panelSourceNode);
			}
		}

		/// <summary>
		/// The fold panel is created by the parent, which must be a ribbon row node; otherwise
		/// CreateNewRibbonFoldPanel returns null and nothing is shown.
		/// </summary>
		protected void cm_NewRibbonFoldPanel_Click(object sender, EventArgs e)
		{
			if (Parent != null && Parent is CUITreeNode)
			{
				CUIRibbonFoldPanelNode foldPanelNode = ((CUITreeNode)Parent).CreateNewRibbonFoldPanel();
				if (foldPanelNode != null)
				{
					foldPanelNode.EnsureVisible();
				}
			}
		}

		/// <summary>
		/// Picks the first free name made of the default panel name and a counter from 1, checked
		/// with itemExist on the panels node. Example: when the default name with 1 and with 2
		/// already exist, the name with 3 is used. The name search runs before the root type check,
		/// so the panels node must exist. The source is added to the ribbon root's collection and
		/// its node appended last.
		/// </summary>
		internal CUIRibbonPanelSourceNode CreateNewRibbonSourcePanel()
		{
			CUITreeNode ribbonPanelsNode = GetRibbonPanelsNode() ?? (this as CUIRootRibbonPanelsNode);
			bool nameExists = true;
			string panelName = null;
			string defaultName = LocalResources.GetString("CSTW_DefaultPNLName");
			int number = 1;
			while (nameExists)
			{
				panelName = defaultName + number;
				nameExists = ribbonPanelsNode.itemExist(panelName);
				number++;
			}
			CUIRootRibbonPanelsNode rootRibbonPanelsNode = ribbonPanelsNode as CUIRootRibbonPanelsNode;
			if (rootRibbonPanelsNode == null)
			{
				return null;
			}
			RibbonPanelSource panelSource = new RibbonPanelSource(CUIFile.MenuGroup.RibbonRoot);
			if (panelSource == null)
			{
				return null;
			}
			panelSource.Name = panelName;
			((RibbonItem)panelSource).Text = panelName;
			((RibbonItemsCollectionBase<RibbonPanelSource>)CUIFile.MenuGroup.RibbonRoot.RibbonPanelSources).Add(panelSource);
			TreeNodeCollection nodes = rootRibbonPanelsNode.Nodes;
			CUIRibbonPanelSourceNode panelSourceNode = new CUIRibbonPanelSourceNode(panelSource, CUIFile);
			panelSourceNode.Text = panelName;
			insertAfterNode(nodes, panelSourceNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			return panelSourceNode;
		}

		/// <summary>
		/// Creates a sub-panel in this row and one row inside it, each scrolled into view.
		/// </summary>
		protected void cm_NewRibbonSubPanel_Click(object sender, EventArgs e)
		{
			CUIRibbonRowPanelNode rowPanelNode = CreateNewRibbonRowPanel();
			if (rowPanelNode != null)
			{
				rowPanelNode.EnsureVisible();
				CUIRibbonRowNode rowNode = rowPanelNode.CreateNewRibbonRow();
				if (rowNode != null)
				{
					rowNode.EnsureVisible();
				}
			}
		}

		/// <summary>
		/// Works only on a ribbon row node. The label number counts the fold and row panels among
		/// the row's children, the new one included, so the first panel gets 1. Example: a row with
		/// one fold panel gets a sub-panel numbered 2. Every child is cast to CUIContainerTreeNode.
		/// </summary>
		internal CUIRibbonRowPanelNode CreateNewRibbonRowPanel()
		{
			CUIRibbonRowNode rowNode = this as CUIRibbonRowNode;
			if (rowNode == null)
			{
				return null;
			}
			rowNode.exitLazyLoadMode();
			RibbonRowPanel rowPanel = new RibbonRowPanel(rowNode.Row);
			((RibbonItemsCollectionBase<RibbonItem>)rowNode.Row.Items).Add(rowPanel);
			TreeNodeCollection nodes = rowNode.Nodes;
			CUIRibbonRowPanelNode rowPanelNode = new CUIRibbonRowPanelNode(rowPanel, CUIFile);
			insertAfterNode(nodes, rowPanelNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			int panelCount = 0;
			foreach (CUIContainerTreeNode item in nodes)
			{
				if (item is CUIRibbonFoldPanelNode || item is CUIRibbonRowPanelNode)
				{
					panelCount++;
				}
			}
			string text = LocalResources.GetString("TV_Sub_Panel") + panelCount;
			rowPanelNode.Text = text;
			((RibbonItem)rowPanel).Text = text;
			rowPanelNode.setNewName(text);
			return rowPanelNode;
		}

		/// <summary>
		/// Same as CreateNewRibbonRowPanel, but the number is formatted into the fold panel
		/// resource string.
		/// </summary>
		internal CUIRibbonFoldPanelNode CreateNewRibbonFoldPanel()
		{
			CUIRibbonRowNode rowNode = this as CUIRibbonRowNode;
			if (rowNode == null)
			{
				return null;
			}
			rowNode.exitLazyLoadMode();
			RibbonFoldPanel foldPanel = new RibbonFoldPanel(rowNode.Row);
			((RibbonItemsCollectionBase<RibbonItem>)rowNode.Row.Items).Add(foldPanel);
			TreeNodeCollection nodes = rowNode.Nodes;
			CUIRibbonFoldPanelNode foldPanelNode = new CUIRibbonFoldPanelNode(foldPanel, CUIFile);
			insertAfterNode(nodes, foldPanelNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			int panelCount = 0;
			foreach (CUIContainerTreeNode item in nodes)
			{
				if (item is CUIRibbonFoldPanelNode || item is CUIRibbonRowPanelNode)
				{
					panelCount++;
				}
			}
			string text = string.Format(LocalResources.GetString("TV_FoldPanel"), panelCount);
			foldPanelNode.Text = text;
			((RibbonItem)foldPanel).Text = text;
			foldPanelNode.setNewName(text);
			return foldPanelNode;
		}

		protected void cm_NewRibbonRow_Click(object sender, EventArgs e)
		{
			CUIRibbonRowNode rowNode = CreateNewRibbonRow();
			if (rowNode != null)
			{
				rowNode.EnsureVisible();
			}
		}

		/// <summary>
		/// Looks for the container in three steps: this node as a panel source or row panel, then
		/// the parent when this node is a row or slideout separator, then the grandparent. For
		/// example, a ribbon item in a row under a panel source reaches the panel source through
		/// Parent.Parent. The third step needs a parent. The row is added to the model's items and
		/// appended to the container's nodes; panel sources then renumber their row labels.
		/// </summary>
		internal CUIRibbonRowNode CreateNewRibbonRow()
		{
			TreeNodeCollection nodes = null;
			CUIRibbonPanelSourceNode panelSourceNode = this as CUIRibbonPanelSourceNode;
			CUIRibbonRowPanelNode rowPanelNode = this as CUIRibbonRowPanelNode;
			CUIRibbonRowNode rowNode = this as CUIRibbonRowNode;
			CUIRibbonPanelSlideoutSeparatorNode slideoutSeparatorNode = this as CUIRibbonPanelSlideoutSeparatorNode;
			if (rowNode != null || slideoutSeparatorNode != null)
			{
				panelSourceNode = Parent as CUIRibbonPanelSourceNode;
				if (panelSourceNode == null)
				{
					rowPanelNode = Parent as CUIRibbonRowPanelNode;
				}
			}
			if (panelSourceNode == null && rowPanelNode == null)
			{
				panelSourceNode = Parent.Parent as CUIRibbonPanelSourceNode;
				if (panelSourceNode == null)
				{
					rowPanelNode = Parent.Parent as CUIRibbonRowPanelNode;
				}
			}
			if (panelSourceNode == null && rowPanelNode == null)
			{
				return null;
			}
			RibbonItem parentItem = null;
			if (panelSourceNode != null)
			{
				parentItem = panelSourceNode.PanelSource;
			}
			else if (rowPanelNode != null)
			{
				parentItem = rowPanelNode.RowPanel;
			}
			RibbonRow row = new RibbonRow(parentItem);
			if (row == null)
			{
				return null;
			}
			CUIRibbonRowNode newRowNode = new CUIRibbonRowNode(row, CUIFile);
			if (newRowNode == null)
			{
				return null;
			}
			if (panelSourceNode != null)
			{
				((RibbonItemsCollectionBase<RibbonItem>)panelSourceNode.PanelSource.Items).Add(row);
				nodes = panelSourceNode.Nodes;
			}
			if (rowPanelNode != null)
			{
				if (rowPanelNode.RowPanel == null)
				{
					return null;
				}
				((RibbonItemsCollectionBase<RibbonItem>)((AbstractRibbonSubPanel)rowPanelNode.RowPanel).Items).Add(row);
				nodes = rowPanelNode.Nodes;
			}
			// At least one container was found above, so nodes is set here.
			insertAfterNode(nodes, newRowNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			if (panelSourceNode != null)
			{
				panelSourceNode.UpdateRowFlagAndLabel();
			}
			return newRowNode;
		}

		/// <summary>
		/// Appends a separator at the end of this row or split button; rows and split buttons are
		/// the only supported containers.
		/// </summary>
		protected void appendRibbonItemSeparator(object sender, EventArgs e)
		{
			CUIRibbonItemSeparatorNode separatorNode = CreateRibbonItemSeparator(this, this);
			separatorNode.EnsureVisible();
		}

		/// <summary>
		/// The separator is added to the end of the row's or split button's item list and its node
		/// is appended last. The result is null for any other parent.
		/// </summary>
		internal CUIRibbonItemSeparatorNode CreateRibbonItemSeparator(CUITreeNode parent, TreeNode insertAfter)
		{
			TreeNodeCollection nodes = null;
			CUIRibbonRowNode rowNode = parent as CUIRibbonRowNode;
			CUIRibbonSplitButtonNode splitButtonNode = parent as CUIRibbonSplitButtonNode;
			RibbonSeparator separator = null;
			if (rowNode != null)
			{
				separator = new RibbonSeparator(rowNode.Row);
				((RibbonItemsCollectionBase<RibbonItem>)rowNode.Row.Items).Add(separator);
			}
			else
			{
				if (splitButtonNode == null)
				{
					return null;
				}
				separator = new RibbonSeparator(splitButtonNode.SplitButton);
				((RibbonItemsCollectionBase<RibbonItem>)splitButtonNode.SplitButton.Items).Add(separator);
			}
			CUIRibbonItemSeparatorNode separatorNode = new CUIRibbonItemSeparatorNode(separator, CUIFile);
			nodes = parent.Nodes;
			insertAfterNode(nodes, separatorNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			return separatorNode;
		}

		/// <summary>
		/// Climbs from this node, itself included, to the nearest quick access toolbar. It adds a
		/// dropdown there, starts its rename and flags the menu group with collection value 16.
		/// </summary>
		protected void appendQATToolbarNewFlyout(object sender, EventArgs e)
		{
			TreeNode node = this;
			CUIQATToolbarNode qatToolbarNode = null;
			while (node != null)
			{
				qatToolbarNode = node as CUIQATToolbarNode;
				if (qatToolbarNode != null)
				{
					break;
				}
				node = node.Parent;
			}
			if (qatToolbarNode != null)
			{
				CUIRibbonSplitButtonNode splitButtonNode = AddQATToolbarFlyout(qatToolbarNode, this);
				if (splitButtonNode != null)
				{
					splitButtonNode.EnsureVisible();
					splitButtonNode.startLabelEdit(splitButtonNode);
					CUIFile.MenuGroup.SetModifiedItems((MenuGroup.ItemsCollection)16);
				}
			}
		}

		/// <summary>
		/// The split button gets the localized new-dropdown text. Its node is appended after lazy
		/// mode is cleared, the model item is added afterwards, and the toolbar node is expanded.
		/// </summary>
		internal CUIRibbonSplitButtonNode AddQATToolbarFlyout(CUITreeNode parent, TreeNode insertAfter)
		{
			TreeNodeCollection nodes = null;
			CUIQATToolbarNode qatToolbarNode = parent as CUIQATToolbarNode;
			if (qatToolbarNode == null)
			{
				return null;
			}
			qatToolbarNode.exitLazyLoadMode();
			RibbonSplitButton splitButton = new RibbonSplitButton(qatToolbarNode.QATToolbar);
			if (splitButton == null)
			{
				return null;
			}
			((RibbonItem)splitButton).Text = LocalResources.GetString("CM_NewDropdown");
			CUIRibbonSplitButtonNode splitButtonNode = new CUIRibbonSplitButtonNode(splitButton, mCUIFile);
			nodes = qatToolbarNode.Nodes;
			insertAfterNode(nodes, splitButtonNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			((RibbonItemsCollectionBase<RibbonItem>)qatToolbarNode.QATToolbar.RibbonItems).Add(splitButton);
			qatToolbarNode.Expand();
			return splitButtonNode;
		}

		/// <summary>
		/// Uses this node when it is a row, else its parent when that is a row; any other place
		/// does nothing.
		/// </summary>
		protected void appendRibbonNewFlyout(object sender, EventArgs e)
		{
			CUIContainerTreeNode rowNode = this as CUIRibbonRowNode;
			if (rowNode == null)
			{
				rowNode = Parent as CUIRibbonRowNode;
			}
			if (rowNode == null)
			{
				return;
			}
			CUIRibbonSplitButtonNode splitButtonNode = AddRibbonFlyout(rowNode, this);
			if (splitButtonNode != null)
			{
				splitButtonNode.EnsureVisible();
				splitButtonNode.startLabelEdit(splitButtonNode);
			}
		}

		/// <summary>
		/// Adds a split button at the end of the row in both model and tree, with the same
		/// localized label on node and model item.
		/// </summary>
		internal CUIRibbonSplitButtonNode AddRibbonFlyout(CUITreeNode parent, TreeNode insertAfter)
		{
			TreeNodeCollection nodes = null;
			CUIRibbonRowNode rowNode = parent as CUIRibbonRowNode;
			if (rowNode == null)
			{
				return null;
			}
			rowNode.exitLazyLoadMode();
			RibbonSplitButton splitButton = new RibbonSplitButton(rowNode.Row);
			((RibbonItemsCollectionBase<RibbonItem>)rowNode.Row.Items).Add(splitButton);
			CUIRibbonSplitButtonNode splitButtonNode = new CUIRibbonSplitButtonNode(splitButton, mCUIFile);
			nodes = rowNode.Nodes;
			splitButtonNode.Text = LocalResources.GetString("CM_NewDropdown");
			((RibbonItem)splitButton).Text = splitButtonNode.Text;
			rowNode.Expand();
			insertAfterNode(nodes, splitButtonNode, (nodes.Count == 0) ? null : nodes[nodes.Count - 1]);
			return splitButtonNode;
		}

		/// <summary>
		/// Subclasses refresh Text from their element; the base does nothing.
		/// </summary>
		internal virtual void UpdateLabel()
		{
		}

		public NodeTypes NodeType => mNodeType;

		public MultiSelectTreeview MSTreeView => TreeView as MultiSelectTreeview;

		public CUITreeNode CUIParent => Parent as CUITreeNode;

		public CustomizationSection CUIFile => mCUIFile;

		/// <summary>
		/// Tries the main document, then the enterprise document, then a partial document found by
		/// file name. The result is null when mCUIFile is null.
		/// </summary>
		public Document CUIFileDoc
		{
			get
			{
				if (mCUIFile == null)
				{
					return null;
				}
				if (Document.MainCuiDoc != null && mCUIFile == Document.MainCuiDoc.CUIFile)
				{
					return Document.MainCuiDoc;
				}
				if (Document.EnterpriseCUIDoc != null && mCUIFile == Document.EnterpriseCUIDoc.CUIFile)
				{
					return Document.EnterpriseCUIDoc;
				}
				return Document.GetPartialDocument(mCUIFile.CUIFileName);
			}
		}

		/// <summary>
		/// Gives an id pair only for a CustomizationElement tag with a non-empty ElementID;
		/// otherwise null.
		/// </summary>
		public UidPair UidPair
		{
			get
			{
				CustomizationElement element = Tag as CustomizationElement;
				if (element != null && CUIFile != null && element.ElementID != null && 0 < element.ElementID.Length)
				{
					return new UidPair(CUIFile, element.ElementID);
				}
				return null;
			}
		}

		/// <summary>
		/// Workspaces belong to the parent CUI when this file is a partial. Nothing happens when
		/// that owner is read-only or the element is a ToolPanel. Toolbars, pop menus with a
		/// non-null PopAlias and quick access toolbars join every workspace. Any other element only
		/// fires the current workspace's modified event.
		/// </summary>
		internal void addToWorkspaces(CustomizationElement element)
		{
			if (element == null)
			{
				return;
			}
			CustomizationSection cuiFile = mCUIFile;
			CustomizationSection ownerSection = ((cuiFile.ParentCUI != null) ? cuiFile.ParentCUI : cuiFile);
			if (!ownerSection.ReadOnly && !(element is ToolPanel))
			{
				if (element is Toolbar)
				{
					ownerSection.AddWSToolbarToAllWorkspaces(element as Toolbar, cuiFile);
				}
				else if (element is PopMenu)
				{
					PopMenu popMenu = element as PopMenu;
					if (popMenu.PopAlias != null)
					{
						ownerSection.AddWSPopToAllWorkspaces(popMenu, cuiFile);
					}
				}
				else if (element is QuickAccessToolbar)
				{
					ownerSection.AddWSQuickAccessToolbarToAllWorkspaces(element as QuickAccessToolbar, cuiFile);
				}
				if (MainForm.WSCURRENT != null)
				{
					((VersionableElement)MainForm.WSCURRENT).FireModifiedEvent();
				}
			}
		}

		/// <summary>
		/// Reverses addToWorkspaces for toolbars and aliased pop menus only; the current workspace
		/// is still marked modified.
		/// </summary>
		internal void removeFromWorkspaces(CustomizationElement element)
		{
			if (element == null)
			{
				return;
			}
			CustomizationSection cuiFile = mCUIFile;
			CustomizationSection ownerSection = ((cuiFile.ParentCUI != null) ? cuiFile.ParentCUI : cuiFile);
			if (!ownerSection.ReadOnly)
			{
				if (element is Toolbar)
				{
					ownerSection.RemoveWSToolbarFromAllWorkspaces(element as Toolbar, cuiFile);
				}
				else if (element is PopMenu)
				{
					PopMenu popMenu = element as PopMenu;
					if (popMenu.PopAlias != null)
					{
						ownerSection.RemoveWSPopFromAllWorkspaces(popMenu, cuiFile);
					}
				}
				if (MainForm.WSCURRENT != null)
				{
					((VersionableElement)MainForm.WSCURRENT).FireModifiedEvent();
				}
			}
		}

		/// <summary>
		/// Workspace names are compared ordinally and without regard to case.
		/// </summary>
		internal static bool workspaceExists(string name, CustomizationSection cui)
		{
			foreach (object workspace in (IEnumerable)cui.Workspaces)
			{
				if (string.Compare(((Workspace)workspace).Name, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches the menu group name exactly, first against this file, the main file and the
		/// enterprise file, then among the partials of each in that order. The result is null when
		/// none matches.
		/// </summary>
		public CustomizationSection cuiFileFromGroup(string groupName)
		{
			CustomizationSection result = null;
			CustomizationSection mainCuiFile = Document.MainCuiFile;
			CustomizationSection enterpriseCUIFile = Document.EnterpriseCUIFile;
			if (groupName == mCUIFile.MenuGroupName)
			{
				result = mCUIFile;
				return result;
			}
			if (mainCuiFile != null && groupName == mainCuiFile.MenuGroupName)
			{
				result = mainCuiFile;
				return result;
			}
			if (enterpriseCUIFile != null && groupName == enterpriseCUIFile.MenuGroupName)
			{
				result = enterpriseCUIFile;
				return result;
			}
			result = mCUIFile.getPartialCUI(groupName);
			if (result == null)
			{
				if (mainCuiFile != null)
				{
					result = mainCuiFile.getPartialCUI(groupName);
					if (result != null)
					{
						return result;
					}
				}
				if (enterpriseCUIFile != null)
				{
					result = enterpriseCUIFile.getPartialCUI(groupName);
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Inserts right after afterThisNode. A null anchor, or one missing from the collection,
		/// gives index -1 and so inserts at 0. Example: an anchor at index 2 puts the new node at
		/// 3.
		/// </summary>
		protected static void insertAfterNode(TreeNodeCollection nodes, TreeNode newNode, TreeNode afterThisNode)
		{
			int index = ((afterThisNode == null) ? (-1) : nodes.IndexOf(afterThisNode));
			index++;
			nodes.Insert(index, newNode);
		}

		/// <summary>
		/// Flyout nodes use their flyout toolbar rather than Tag. The new button is built at the
		/// index of the item after insertAfter. No node is inserted here; the method only selects
		/// the child that FindTreeNodeTag finds for the button.
		/// </summary>
		internal void addToolbarItemSeparator(CUITreeNode tbNode, TreeNode insertAfter)
		{
			Toolbar toolbar = tbNode.Tag as Toolbar;
			if (tbNode is CUIToolbarFlyoutNode)
			{
				toolbar = ((CUIToolbarFlyoutNode)tbNode).Toolbar;
			}
			object insertionNodeTag = getInsertionNodeTag(insertAfter, insertAfter: true);
			int index = toolbar.ToolbarItems.IndexOf(insertionNodeTag as ToolbarItemBase);
			ToolbarButton separator = new ToolbarButton(toolbar, index);
			tbNode.MSTreeView.SelectedNode = tbNode.MSTreeView.FindTreeNodeTag(separator, tbNode.Nodes);
		}

		/// <summary>
		/// The container is this node when its tag is a quick access toolbar or split button,
		/// otherwise its parent when that tag fits; any other case does nothing.
		/// </summary>
		internal void addQATToolbarItemSeparator(CUITreeNode treeNode, TreeNode insertAfter)
		{
			CUITreeNode containerNode = null;
			RibbonItemCollection items = null;
			if (treeNode.Tag is QuickAccessToolbar)
			{
				containerNode = treeNode;
				items = ((QuickAccessToolbar)containerNode.Tag).RibbonItems;
			}
			else if (treeNode.Tag is RibbonSplitButton)
			{
				containerNode = treeNode;
				items = ((RibbonSplitButton)containerNode.Tag).Items;
			}
			else if (treeNode.Parent != null)
			{
				if (treeNode.Parent.Tag is QuickAccessToolbar)
				{
					containerNode = treeNode.Parent as CUITreeNode;
					items = ((QuickAccessToolbar)containerNode.Tag).RibbonItems;
				}
				else if (treeNode.Parent.Tag is RibbonSplitButton)
				{
					containerNode = treeNode.Parent as CUITreeNode;
					items = ((RibbonSplitButton)containerNode.Tag).Items;
				}
			}
			if (containerNode == null || items == null)
			{
				return;
			}
			CustomizationElement containerElement = containerNode.Tag as CustomizationElement;
			object insertionNodeTag = getInsertionNodeTag(insertAfter, insertAfter: true);
			int index = ((RibbonItemsCollectionBase<RibbonItem>)items).IndexOf(insertionNodeTag as RibbonItem);
			RibbonItem separator = new RibbonSeparator(containerElement);
			// A valid index puts the separator before the following item; -1, or an index at or
			// past the end, appends it instead.
			if (index > -1 && index < ((ICollection)items).Count)
			{
				((RibbonItemsCollectionBase<RibbonItem>)items).Insert(index, separator);
			}
			else
			{
				((RibbonItemsCollectionBase<RibbonItem>)items).Add(separator);
			}
			((VersionableElement)containerElement).FireModifiedEvent();
			TreeNode separatorNode = null;
			if (containerNode != null)
			{
				separatorNode = containerNode.MSTreeView.FindTreeNodeTag(separator, containerNode.Nodes);
			}
			if (separatorNode != null)
			{
				containerNode.MSTreeView.SelectedNode = separatorNode;
			}
		}

		/// <summary>
		/// The separator item is placed before the model item that follows insertAfter, and its
		/// node right after insertAfter.
		/// </summary>
		protected void addMenuItemSeparator(CUITreeNode pmNode, TreeNode insertAfter)
		{
			CustomizationSection cuiFile = CUIFile;
			PopMenu popMenu = pmNode.Tag as PopMenu;
			PopMenuRef menuRef = pmNode.Tag as PopMenuRef;
			if (menuRef != null)
			{
				popMenu = mCUIFile.getPopMenu(menuRef.MenuReference);
			}
			object insertionNodeTag = getInsertionNodeTag(insertAfter, insertAfter: true);
			int index = popMenu.PopMenuItems.IndexOf(insertionNodeTag as PopMenuItemBase);
			CUIItemTreeNode separatorNode = new CUIMenuItemSeparatorNode(new PopMenuItem(popMenu, index), cuiFile);
			insertAfterNode(pmNode.Nodes, separatorNode, insertAfter);
			separatorNode.EnsureVisible();
		}

		/// <summary>
		/// For a panel row with no following item, the index falls back to this row's row-break
		/// position; a flyout uses -1. Parents that are neither rows nor flyouts are ignored. The
		/// new separator node is shown and selected.
		/// </summary>
		internal void addPanelItemSeparator(CUITreeNode parent, TreeNode insertAfter)
		{
			CUIPanelRowNode rowNode = parent as CUIPanelRowNode;
			CUIPanelFlyoutNode flyoutNode = parent as CUIPanelFlyoutNode;
			ToolbarButton separator;
			if (rowNode != null)
			{
				ToolPanel toolPanel = rowNode.ToolPanel;
				object insertionTag = getInsertionNodeTag(insertAfter, insertAfter: true);
				int index = ((insertionTag != null) ? ((Toolbar)toolPanel).ToolbarItems.IndexOf(insertionTag as ToolbarItemBase) : toolPanel.indexOfRowBreak(rowNode.RowIndex));
				separator = new ToolbarButton((Toolbar)toolPanel, index);
			}
			else
			{
				if (flyoutNode == null)
				{
					return;
				}
				ToolPanel toolPanel = flyoutNode.ToolPanel;
				object insertionTag = getInsertionNodeTag(insertAfter, insertAfter: true);
				int index = ((insertionTag == null) ? (-1) : ((Toolbar)toolPanel).ToolbarItems.IndexOf(insertionTag as ToolbarItemBase));
				separator = new ToolbarButton((Toolbar)toolPanel, index);
			}
			CUIPanelItemSeparatorNode separatorNode = new CUIPanelItemSeparatorNode(separator, mCUIFile);
			insertAfterNode(parent.Nodes, separatorNode, insertAfter);
			separatorNode.EnsureVisible();
			parent.MSTreeView.SelectedNode = separatorNode;
		}

		/// <summary>
		/// The flyout is inserted in the row the same way as a separator, and points at a new
		/// temporary ToolPanel through that panel's first alias and its name.
		/// </summary>
		internal CUIPanelFlyoutNode addPanelFlyout(CUITreeNode parent, TreeNode insertAfter)
		{
			CUIPanelRowNode rowNode = parent as CUIPanelRowNode;
			if (rowNode == null)
			{
				return null;
			}
			object insertionTag = getInsertionNodeTag(insertAfter, insertAfter: true);
			int index = ((insertionTag != null) ? ((Toolbar)rowNode.ToolPanel).ToolbarItems.IndexOf(insertionTag as ToolbarItemBase) : rowNode.ToolPanel.indexOfRowBreak(rowNode.RowIndex));
			ToolbarFlyout flyout = new ToolbarFlyout((Toolbar)rowNode.ToolPanel, index);
			ToolPanel toolPanel = new ToolPanel(mCUIFile.MenuGroup, flyoutTemp: true);
			flyout.ToolbarReference = ((Toolbar)toolPanel).Aliases[0];
			flyout.FlyoutName = ((Toolbar)toolPanel).Name;
			CUIPanelFlyoutNode flyoutNode = new CUIPanelFlyoutNode(flyout, mCUIFile);
			insertAfterNode(rowNode.Nodes, flyoutNode, insertAfter);
			return flyoutNode;
		}

		/// <summary>
		/// Adds a row break right after the break of row insertAfter - rowModifier and inserts the
		/// row node at insertAfter, or one further for lower panels. UpdateRowIndex then renumbers
		/// the rows that follow. Example: insertAfter 2, rowModifier 0, lower panel: break at
		/// indexOfRowBreak(2) + 1, row index 3, tree position 3.
		/// </summary>
		internal CUIPanelRowNode addPanelRow(ToolPanel tp, CUIPanelNode parent, int insertAfter, bool isUpperPanel, int rowModifier)
		{
			int insertIndex = tp.indexOfRowBreak(insertAfter - rowModifier) + 1;
			new ToolbarButton((Toolbar)tp, insertIndex).IsRowBreak = true;
			CUIPanelRowNode rowNode = new CUIPanelRowNode(insertAfter + 1 - rowModifier, rowModifier, mCUIFile, tp, isUpperPanel);
			if (!isUpperPanel)
			{
				insertAfter++;
			}
			parent.Nodes.Insert(insertAfter, rowNode);
			parent.UpdateRowIndex(rowNode, 1);
			rowNode.EnsureVisible();
			parent.MSTreeView.SelectedNode = rowNode;
			return rowNode;
		}

		/// <summary>
		/// Creates a hidden toolbar that is kept out of workspaces, then inserts a flyout
		/// referencing its name, description, group and first alias before the item after
		/// insertAfter. The flyout's node is then looked up and selected.
		/// </summary>
		internal void addToolbarFlyout(CUITreeNode node, TreeNode insertAfter)
		{
			CUIToolbarNode toolbarNode = node as CUIToolbarNode;
			CUIToolbarFlyoutNode flyoutNode = node as CUIToolbarFlyoutNode;
			Toolbar toolbar = null;
			if (toolbarNode != null)
			{
				toolbar = toolbarNode.Toolbar;
			}
			if (flyoutNode != null)
			{
				toolbar = flyoutNode.Toolbar;
			}
			if (toolbar == null)
			{
				return;
			}
			CUIToolbarNode newToolbarNode = createNewToolbar(hide: true);
			object insertionNodeTag = getInsertionNodeTag(insertAfter, insertAfter: true);
			ToolbarItemBase insertionItem = insertionNodeTag as ToolbarItemBase;
			int index = toolbar.ToolbarItems.IndexOf(insertionItem);
			Toolbar flyoutToolbar = newToolbarNode.Tag as Toolbar;
			ToolbarFlyout newFlyout = new ToolbarFlyout(flyoutToolbar.Name, flyoutToolbar.Description, ((ElementBase)flyoutToolbar).CustomizationSection.MenuGroupName, flyoutToolbar.Aliases[0], toolbar, index);
			TreeNode newFlyoutNode = node.MSTreeView.FindTreeNodeTag(newFlyout, node.Nodes);
			node.MSTreeView.SelectedNode = newFlyoutNode;
		}

		/// <summary>
		/// Tag of the last or first child, or null for a childless node.
		/// </summary>
		protected static object getLastNodeTag(TreeNode node)
		{
			if (node.Nodes.Count == 0)
			{
				return null;
			}
			return node.Nodes[node.Nodes.Count - 1].Tag;
		}

		protected static object getFirstNodeTag(TreeNode node)
		{
			if (node.Nodes.Count == 0)
			{
				return null;
			}
			return node.Nodes[0].Tag;
		}

		protected TreeNode getLastNode()
		{
			if (Nodes.Count == 0)
			{
				return null;
			}
			return Nodes[Nodes.Count - 1];
		}

		internal static TreeNode getLastNode(TreeNode node)
		{
			if (node.Nodes.Count == 0)
			{
				return null;
			}
			return node.Nodes[node.Nodes.Count - 1];
		}

		/// <summary>
		/// Gives the node to insert before: insertionNode itself, or its next sibling when
		/// inserting after; null means the end.
		/// </summary>
		internal static TreeNode getInsertionNode(TreeNode insertionNode, bool insertAfter)
		{
			if (insertionNode == null)
			{
				return null;
			}
			if (!insertAfter)
			{
				return insertionNode;
			}
			return insertionNode.NextNode;
		}

		internal static object getInsertionNodeTag(TreeNode insertionNode, bool insertAfter)
		{
			TreeNode node = getInsertionNode(insertionNode, insertAfter);
			if (node == null)
			{
				return null;
			}
			return node.Tag;
		}

		/// <summary>
		/// A null insertion node means append, so Count is returned.
		/// </summary>
		internal static int getInsertionIndex(TreeNodeCollection nodes, TreeNode insertionNode)
		{
			if (insertionNode == null)
			{
				return nodes.Count;
			}
			return insertionNode.Index;
		}

		/// <summary>
		/// Position of the node's tag in al, or -1 when the tag is not there; a null node gives
		/// Count.
		/// </summary>
		protected int getInsertionIndex(ArrayList al, TreeNode insertionNode)
		{
			if (insertionNode != null)
			{
				return al.IndexOf(insertionNode.Tag);
			}
			return al.Count;
		}

		protected bool hasOurDragDropData(DragEventArgs e)
		{
			return e.Data.GetDataPresent(typeof(MultiSelectTreeview.DragDropNodes));
		}

		/// <summary>
		/// Rebuilds Nodes in the order of items, pairing each item with the first old node whose
		/// Tag is the same reference. Nodes without a matching item are dropped, and items without
		/// a node are skipped.
		/// </summary>
		protected void reOrderNode(IList items)
		{
			ArrayList oldNodes = new ArrayList();
			oldNodes.AddRange(Nodes);
			Nodes.Clear();
			ArrayList orderedNodes = new ArrayList();
			foreach (object tag in items)
			{
				foreach (TreeNode node in oldNodes)
				{
					if (node.Tag == tag)
					{
						orderedNodes.Add(node);
						break;
					}
				}
			}
			Nodes.AddRange((TreeNode[])orderedNodes.ToArray(typeof(TreeNode)));
			oldNodes.Clear();
			orderedNodes.Clear();
		}

		/// <summary>
		/// These forwarders need a CUITreeNode parent and let the container handle the operation.
		/// </summary>
		protected TreeNodeCollection parentHandleReordering(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return CUIParent.OnReorderingNodes(nodes, insertionNode, insertAfter);
		}

		protected TreeNodeCollection parentHandleReordering(CustomizationCollection nodes, TreeNode insertionNode, bool insertAfter)
		{
			return CUIParent.OnReorderingNodes(nodes, insertionNode, insertAfter);
		}

		internal object parentHandleCloning(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			return CUIParent.OnCloneNode(sourceNode, nodeOver, noMode, ref mAction, ref cAction);
		}

		internal TreeNode parentHandleCommandListDrop(CommandListEntry cle, TreeNode insertionNode, MultiSelectTreeview.NodeOverMode noMode, MacroCloneAction macroAction)
		{
			return CUIParent.OnCommandListDrop(cle, insertionNode, noMode, macroAction);
		}

		/// <summary>
		/// Subclasses can narrow editing further; the base allows it whenever the file is not
		/// read-only.
		/// </summary>
		protected virtual bool IsEditEnable => !mCUIFile.ReadOnly;

		public bool isShortcutNode()
		{
			return this is CUIKeyboardShortCutsNode || this is CUIShortcutKeysNode || this is CUIShortcutKeyNode || this is CUITemporaryOverridesNode || this is CUITemporaryOverrideNode;
		}

		/// <summary>
		/// Unhooks itself first so each hook from startLabelEdit2 runs once. A null label is a
		/// cancelled edit and restores the normal label. The trimmed name is then checked, and each
		/// failure shows a dialog and restarts the edit.
		/// </summary>
		protected void afterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			TreeView.AfterLabelEdit -= afterLabelEdit;
			if (e.Label == null)
			{
				e.Node.EndEdit(true);
				e.CancelEdit = true;
				MSTreeView.SelectedNode = e.Node;
				TreeView.LabelEdit = false;
				UpdateLabel();
				return;
			}
			string newName = e.Label.Trim();
			if (newName.Length > 0)
			{
				CUITreeNode editedNode = e.Node as CUITreeNode;
				// Workspace names may not contain any of these 13 characters.
				if (editedNode is CUIWorkspaceNode && newName.IndexOfAny(new char[13]
				{
					'<', '>', '/', '\\', '"', ':', ';', '?', '*', '|',
					',', '=', '`'
				}) != -1)
				{
					e.CancelEdit = true;
					Autodesk.AutoCAD.Internal.AcadTaskDialogs.ShowInvalidNameUnsupportedCharactersTD(LocalResources.GetString("MSG_WORKSPACE_TD_NAME"), LocalResources.GetString("MSG_TD_NAME"), IntPtr.Zero);
					startLabelEdit(e.Node);
					return;
				}
				// The duplicate check is skipped when the name differs only in case from the
				// current text, so a case-only rename is allowed.
				if (string.Compare(newName, editedNode.Text, StringComparison.OrdinalIgnoreCase) != 0 && editedNode.itemExist(newName))
				{
					e.CancelEdit = true;
					string elementName = MSTreeView.getElementName(this);
					Autodesk.AutoCAD.Internal.AcadTaskDialogs.ShowDuplicateNameErrorTD(LocalResources.GetString("MSG_WORKSPACE_TD_NAME"), elementName, IntPtr.Zero);
					startLabelEdit(e.Node);
					return;
				}
				try
				{
					CUITreeNode labelNode = e.Node as CUITreeNode;
					// The tree's own edit is cancelled and Text is set from the trimmed name after
					// setNewName succeeds, so surrounding spaces never reach the label.
					e.Node.EndEdit(true);
					e.CancelEdit = true;
					editedNode.setNewName(newName);
					editedNode.Text = newName;
					labelNode.UpdateLabel();
					TreeView.LabelEdit = false;
					if (labelNode.Tag is ElementBase)
					{
						((ElementBase)labelNode.Tag).SetIsModified();
					}
					MainForm.mainTab.CustPagePropertyControl.Refresh2();
					return;
				}
				catch (Exception ex)
				{
					// If setNewName throws, the old text stays and the error is reported.
					TreeView.LabelEdit = false;
					MainForm.ReportException(ex.GetBaseException());
					return;
				}
			}
			// Reached when the trimmed name is empty.
			e.CancelEdit = true;
			MSTreeView.getElementName(this);
			Autodesk.AutoCAD.Internal.AcadTaskDialogs.ShowInvalidNameEmptyNameTD(LocalResources.GetString("MSG_WORKSPACE_TD_NAME"), LocalResources.GetString("MSG_TD_NAME"), IntPtr.Zero);
			startLabelEdit(e.Node);
		}

		/// <summary>
		/// Selects the node and enables label editing. The handler is hooked only when an edit
		/// actually begins, so it is never added twice for one edit.
		/// </summary>
		protected static void startLabelEdit2(CUITreeNode node)
		{
			node.MSTreeView.SelectedNode = node;
			node.TreeView.LabelEdit = true;
			if (!node.IsEditing)
			{
				node.BeginEdit();
				node.TreeView.AfterLabelEdit += node.afterLabelEdit;
			}
		}

		/// <summary>
		/// Renaming this node first resets Text to getName(), so the edit starts from the element's
		/// name.
		/// </summary>
		protected void startLabelEdit(TreeNode node)
		{
			if (node == this)
			{
				Text = getName();
			}
			startLabelEdit2(node as CUITreeNode);
		}

		/// <summary>
		/// Subclasses write the new name into their element; this override decides IsRenameable.
		/// </summary>
		protected virtual void setNewName(string name)
		{
		}

		protected virtual string getName()
		{
			return Text;
		}

		/// <summary>
		/// Compares the name case-insensitively with the text of each direct child; a null name is
		/// never found.
		/// </summary>
		protected virtual bool itemExist(string name)
		{
			if (name == null)
			{
				return false;
			}
			int index;
			for (index = 0; index < Nodes.Count; index++)
			{
				if (Util.IsEqualNoCase(Nodes[index].Text, name))
				{
					break;
				}
			}
			if (index == Nodes.Count)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Tries the copy-of format with the workspace name first, then the numbered format
		/// starting at 2. After each clash, all siblings are scanned again, since a later sibling
		/// may hold the new candidate. Example: when the first candidate and number 2 are both
		/// taken, number 3 is returned. A null node gives an empty string.
		/// </summary>
		protected string generateWSCopyName(CUIWorkspaceNode node)
		{
			if (node == null)
			{
				return string.Empty;
			}
			string name = node.Workspace.Name;
			TreeNode parent = node.Parent;
			string copyOfFormat = LocalResources.GetString("TV_CopyOf");
			string copyNumOfFormat = LocalResources.GetString("TV_CopyNumOf");
			string copyName = string.Format(copyOfFormat, name);
			int copyNumber = 2;
			bool nameTaken;
			do
			{
				nameTaken = false;
				foreach (TreeNode sibling in parent.Nodes)
				{
					if (string.Compare(sibling.Text, copyName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						copyName = string.Format(copyNumOfFormat, name, copyNumber++);
						nameTaken = true;
						break;
					}
				}
			}
			while (nameTaken);
			return copyName;
		}
	}
}
