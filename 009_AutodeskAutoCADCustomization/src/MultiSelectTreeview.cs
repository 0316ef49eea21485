using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// The editor's tree: the multi-select tree over the editor's CUITreeNodes. Its nodes show their own
	/// context menus, decide what may be dropped on them,
	/// and clone, reorder or receive commands when nodes or commands are dropped or pasted; the tree's
	/// selection is reported through the TreeViewControl that holds it.
	/// </summary>
	public class MultiSelectTreeview : global::MultiSelectTreeview.MultiSelectTreeview
	{
		public void SetCheckboxState(TreeNode node, CheckboxState state)
		{
			SetCheckboxState(node, (int)state);
		}

		protected override void OnSelectionChanged()
		{
			TreeViewControl control = Parent as TreeViewControl;
			if (control != null)
				control.FireSelectedItemEvent(new TVCItemSelectedArgs(GetOrderedSelection()));
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			CUITreeNode node = e.Node as CUITreeNode;
			if (e.Button == MouseButtons.Right && node != null)
				node.OnShowContextMenu(e.Location);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			CUITreeNode node = e.Item as CUITreeNode;
			if (node != null && node.IsStartDragAllowed())
				base.OnItemDrag(e);
		}

		/// <summary>The node under the mouse decides whether the dragged nodes or commands may land on it.</summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			System.Drawing.Point point = PointToClient(new System.Drawing.Point(e.X, e.Y));
			CUITreeNode target = GetNodeAt(point) as CUITreeNode;
			base.OnDragOver(e);
			if (e.Data.GetDataPresent(typeof(CommandList)))
				e.Effect = DragDropEffects.Copy;
			if (target == null)
				e.Effect = DragDropEffects.None;
			else if (e.Effect != DragDropEffects.None)
				target.OnDragOver(e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			System.Drawing.Point point = PointToClient(new System.Drawing.Point(e.X, e.Y));
			CUITreeNode target = GetNodeAt(point) as CUITreeNode;
			if (target == null || e.Effect == DragDropEffects.None)
				return;
			NodeOverMode mode = GetNodeOverMode(target, point);
			CommandList commands = e.Data.GetData(typeof(CommandList)) as CommandList;
			DragDropNodes payload = e.Data.GetData(typeof(DragDropNodes)) as DragDropNodes;
			if (commands != null)
				DropCommandEntries(target, commands, mode);
			else if (payload != null && e.Effect == DragDropEffects.Move && IsReordering(payload.TreeNodes, target))
			{
				ArrayList tags = new ArrayList();
				foreach (TreeNode node in payload.TreeNodes)
					tags.Add(node.Tag);
				target.OnReorderingNodes(tags, target, mode != NodeOverMode.Top);
				SelectTags(tags);
			}
			else if (payload != null)
				CloneNodes(target, payload.TreeNodes, target, mode);
		}

		/// <summary>Nodes moved among their siblings, or onto their own parent, of the same file are reordered; others are copied.</summary>
		private static bool IsReordering(ArrayList nodes, CUITreeNode target)
		{
			foreach (CUITreeNode node in nodes)
			{
				if (node.CUIFile != target.CUIFile || (node.Parent != target.Parent && node.Parent != target))
					return false;
			}
			return true;
		}

		/// <summary>Each node is cloned by the target (or the container it hands it to); the tree then shows and selects the clones.</summary>
		private void CloneNodes(CUITreeNode target, IList nodes, CUITreeNode nodeOver, NodeOverMode mode)
		{
			MacroCloneAction macroAction = MacroCloneAction.Check;
			ContainerCloneAction containerAction = ContainerCloneAction.Check;
			ArrayList clones = new ArrayList();
			bool cancelled = false;
			foreach (object item in nodes)
			{
				CUITreeNode source = item as CUITreeNode;
				if (source == null)
					continue;
				// A Replace whose element is the source itself (a copy onto its own container) leaves it as it is.
				object clone = AskOnConflict<object, ContainerCloneAction, DuplicateContainerException>(
					action => action == ContainerCloneAction.Replace && target.Tag is IList elements && elements.Contains(source.Tag) ? null
						: target.OnCloneNode(source, nodeOver, mode, ref macroAction, ref action),
					() => MsgBox.ShowContainerConflictDialog(source.Text, LocalResources.GetString("DLG_ContConflictBody")),
					ref containerAction, ContainerCloneAction.Rename, ContainerCloneAction.Replace, ref cancelled);
				if (clone != null)
					clones.Add(clone);
				if (cancelled)
					break;
			}
			if (clones.Count == 0)
				return;
			if (FindTreeNodeTag(clones[0]) == null)
				target.rePopulateChildNodes();
			if (FindTreeNodeTag(clones[0]) == null && target.CUIParent != null)
				target.CUIParent.rePopulateChildNodes();
			SelectTags(clones);
		}

		/// <summary>
		/// The copy run with the action kept for all; where it throws the conflict E (as Check does), the user's answer
		/// runs it again with the rename or the replace action, kept for the rest of the copy when it is an "all" answer;
		/// Cancel sets cancelled and gives nothing.
		/// </summary>
		private static T AskOnConflict<T, TAction, E>(Func<TAction, T> copy, Func<MsgBox.DialogResults> ask, ref TAction forAll, TAction rename, TAction replace, ref bool cancelled) where E : Exception
		{
			for (TAction action = forAll; ; )
			{
				try { return copy(action); }
				catch (E)
				{
					MsgBox.DialogResults answer = ask();
					cancelled = answer == MsgBox.DialogResults.Cancel;
					if (cancelled)
						return default(T);
					action = answer == MsgBox.DialogResults.Rename || answer == MsgBox.DialogResults.RenameAll ? rename : replace;
					if (answer == MsgBox.DialogResults.RenameAll || answer == MsgBox.DialogResults.ReplaceAll)
						forAll = action;
				}
			}
		}

		private void SelectTags(IList tags)
		{
			ArrayList found = new ArrayList();
			foreach (object tag in tags)
			{
				TreeNode node = FindTreeNodeTag(tag);
				if (node != null)
					found.Add(node);
			}
			if (found.Count > 0)
				SelectNodes(found);
		}

		/// <summary>Pastes copied nodes onto the node, as if dropped on its middle.</summary>
		public void pasteTreeNode(IList copiedNodes, CUITreeNode target)
		{
			CloneNodes(target, copiedNodes, target, NodeOverMode.Middle);
		}

		/// <summary>Pastes copied nodes into the parent, after the given node.</summary>
		public void pasteTreeNode(CUITreeNode parent, IList copiedNodes, CUITreeNode nodeOver)
		{
			CloneNodes(parent, copiedNodes, nodeOver, NodeOverMode.Bottom);
		}

		/// <summary>Each node gets a copy in its own container, after itself.</summary>
		public void duplicateTreeNode(IList nodes)
		{
			foreach (object item in new ArrayList(nodes))
			{
				CUITreeNode node = item as CUITreeNode;
				if (node != null && node.CUIParent != null)
					pasteTreeNode(node.CUIParent, new ArrayList { node }, node);
			}
		}

		/// <summary>Commands pasted onto a node: as if dropped on its middle.</summary>
		public void DropCommandEntries(CUITreeNode target, CommandList commands)
		{
			DropCommandEntries(target, commands, NodeOverMode.Middle);
		}

		private void DropCommandEntries(CUITreeNode target, CommandList commands, NodeOverMode mode)
		{
			ArrayList added = new ArrayList();
			MacroCloneAction macroAction = MacroCloneAction.Check;
			bool cancelled = false;
			foreach (CommandListEntry entry in commands)
			{
				TreeNode node = AskOnConflict<TreeNode, MacroCloneAction, Autodesk.AutoCAD.MNUParser.DuplicateMacroException>(
					action => target.OnCommandListDrop(entry, target, mode, action),
					() => MsgBox.ShowMacroConflictDialog(entry.MenuMacro),
					ref macroAction, MacroCloneAction.Rename, MacroCloneAction.Replace, ref cancelled);
				if (node != null)
					added.Add(node);
				if (cancelled)
					break;
			}
			if (added.Count > 0)
				SelectNodes(added);
		}

		/// <summary>
		/// Deletes the selected nodes that may be deleted (a menu with its submenus), then selects the
		/// parent of the first of them.
		/// </summary>
		public void RemoveSelectedNodes(bool isPopMenu, bool isPopMenuItem)
		{
			TreeNode parent = null;
			foreach (object item in GetOrderedSelection())
			{
				CUITreeNode node = item as CUITreeNode;
				if (node == null || !node.IsDeleteable())
					continue;
				TreeNode nodeParent = node.Parent;
				if (isPopMenu ? node.DeleteTree() : node.Delete())
					parent = parent ?? nodeParent;
			}
			SelectedNode = parent;
		}

		/// <summary>The temporary override keys node of the given file, or null.</summary>
		public CUITreeNode FindTemporaryOverrideKeysNode(CustomizationSection cui)
		{
			string text = LocalResources.GetString("TV_TemporaryOverrideKeys");
			foreach (TreeNode root in Nodes)
			{
				CUITreeNode node = FindTreeNode(text, root.Nodes) as CUITreeNode ?? root as CUITreeNode;
				if (node != null && node.Text == text && node.CUIFile == cui)
					return node;
			}
			return null;
		}

		/// <summary>What kind of element the node shows, as the tree's labels name it.</summary>
		public string getElementName(CUITreeNode node)
		{
			return LocalResources.GetString("TV_" + node.NodeType) ?? node.NodeType.ToString();
		}

		/// <summary>
		/// The status text for a selection starting with the node: its kind, with "{0}" for the count
		/// when several are selected; empty when the node cannot be transferred.
		/// </summary>
		public string getSelectedMsgFor(object node, bool multiple)
		{
			CUITreeNode cuiNode = node as CUITreeNode;
			if (cuiNode == null || !cuiNode.IsStartDragAllowed())
				return string.Empty;
			return multiple ? "{0} × " + getElementName(cuiNode) : getElementName(cuiNode);
		}
	}
}
