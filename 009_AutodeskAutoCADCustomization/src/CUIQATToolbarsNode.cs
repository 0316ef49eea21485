/*
 * Acts as the tree parent of all quick access toolbars in a customization file, with a
 * QuickAccessToolbarCollection as its tag. It loads lazily: until the lazy mode ends,
 * PopulateChildNodes only creates a placeholder. After that it adds one CUIQATToolbarNode per
 * toolbar and gives unnamed toolbars a generated name. Workspace-mode calls are passed on to every
 * child, and dropped toolbar nodes are cloned into the menu group's collection.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIQATToolbarsNode : CUIContainerTreeNode
	{
		public CUIQATToolbarsNode(QuickAccessToolbarCollection qatbs, CustomizationSection cuiFile) :
			base(cuiFile, qatbs, NodeTypes.QuickAccessToolbars, TreeNodeImageIndex.QuickAccessToolbars, "TV_QuickAccessToolbars", true)
		{
			mLazyLoad = true;
		}

		public QuickAccessToolbarCollection QuickAccessToolbars
		{
			get
			{
				return Tag as QuickAccessToolbarCollection;
			}
		}

		public void EnterPopulateWorkspaceMode(Workspace ws)
		{
			// Lazy mode is left first so that real toolbar child nodes exist to receive the
			// workspace call.
			if (mLazyLoad)
			{
				//this node hasn't been expended yet
				exitLazyLoadMode();
			}

			foreach (Object tn in this.Nodes)
			{
				// The cast expects every child to be a CUIQATToolbarNode and throws otherwise.
				CUIQATToolbarNode qtb = (CUIQATToolbarNode)tn;
				qtb.EnterPopulateWorkspaceMode(ws);
			}
		}

		public void ExitPopulateWorkspaceMode()
		{
			foreach (Object tn in this.Nodes)
			{
				CUIQATToolbarNode qtb = (CUIQATToolbarNode)tn;
				qtb.ExitPopulateWorkspaceMode();
			}
		}

		internal override void PopulateChildNodes()
		{
			if (mLazyLoad)
			{
				createLazyNode();
				return;
			}

			if (this.QuickAccessToolbars != null)
			{
				foreach (QuickAccessToolbar qatb in this.QuickAccessToolbars)
				{
					if (qatb.Name == null || qatb.Name.Length < 1)
					{
						qatb.GenerateUniqueName();
					}

					CUIQATToolbarNode newNode = new CUIQATToolbarNode(qatb, mCUIFile);

					// An empty label falls back to the node's Name and then to "Default".
					if (newNode.Text.Length == 0)
					{
						newNode.Text = newNode.Name;
					}
					if (newNode.Text.Length == 0)
					{
						newNode.Text = "Default";
					}

					this.Nodes.Add(newNode);
					newNode.PopulateChildNodes();
				}
			}
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addMenuItemSeparator(cm);
			addEditMenuItem(cm, "CM_New_QuickAccessToolbar", new System.EventHandler(cm_NewQATToolbar_Click));
			addContextMenuRenameDelete(cm, null, null, false);
			addContextMenuDuplicateCopyPaste(cm);
		}

		internal override object OnCloneNode(CUITreeNode sourceNode, CUITreeNode nodeOver, MultiSelectTreeview.NodeOverMode noMode, ref MacroCloneAction mAction, ref ContainerCloneAction cAction)
		{
			CUIQATToolbarNode srcQatNode = sourceNode as CUIQATToolbarNode;
			CustomizationElement elem = null;
			// A drop onto this node itself passes a null target to Clone.
			QuickAccessToolbar target_qatb = nodeOver != this ? CUITreeNode.getInsertionNodeTag(nodeOver, noMode != MultiSelectTreeview.NodeOverMode.Between) as QuickAccessToolbar : null;
			if (srcQatNode != null)
			{
				QuickAccessToolbar src_qatb = srcQatNode.Tag as QuickAccessToolbar;

				elem = this.mCUIFile.MenuGroup.QuickAccessToolbars.Clone(src_qatb, target_qatb, ref cAction);
			}
			return elem;
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			return reOrderingNodes(this.QuickAccessToolbars, nodes, insertionNode, insertAfter);
		}

		public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
		{
			new DropPlayloadType(typeof(CUIQATToolbarNode), AllowedDropType.Child),
			new DropPlayloadType(typeof(CUIRibbonSplitButtonNode), AllowedDropType.Child),
		};
	}
}
