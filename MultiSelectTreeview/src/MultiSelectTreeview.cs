using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MultiSelectTreeview
{
	/// <summary>
	/// A tree view in which several nodes can be selected (a click selects one node, Ctrl+click adds or
	/// removes a node, Shift+click selects the visible nodes from the last clicked node to the clicked
	/// one), whose nodes can each show a check box (state images: none, unchecked, checked, required),
	/// and whose selected nodes can be dragged onto other nodes.
	/// </summary>
	public class MultiSelectTreeview : TreeView
	{
		/// <summary>
		/// Where the mouse is over a node while something is dragged: its upper third (also named Above,
		/// MiddleTop, Between and OnTopOf), its middle third (also On) or its lower third; No_Mode over
		/// no node.
		/// </summary>
		public enum NodeOverMode
		{
			No_Mode, Top, Middle, Bottom,
			Above = Top, MiddleTop = Top, Between = Top, OnTopOf = Top, On = Middle
		}

		/// <summary>A node's check box, as its state image; a Required box is checked and cannot be clicked off.</summary>
		public enum TreeNodeCheckState { None, Unchecked, Checked, Required }

		/// <summary>What a drag of nodes carries: the node the drag started on and the selected nodes in tree order.</summary>
		public class DragDropNodes
		{
			public DragDropNodes(TreeNode pointOfDrag, ArrayList nodes)
			{
				PointOfDrag = pointOfDrag;
				TreeNodes = nodes;
			}

			public TreeNode PointOfDrag { get; private set; }
			public ArrayList TreeNodes { get; private set; }
		}

		private readonly ArrayList mSelectedNodes = new ArrayList();
		// the colours a selected node had before it was drawn as selected
		private readonly Dictionary<TreeNode, Color[]> mNodeColors = new Dictionary<TreeNode, Color[]>();
		// nodes whose check box a click does not change
		private readonly HashSet<TreeNode> mFixedCheckNodes = new HashSet<TreeNode>();
		private TreeNode mAnchorNode;
		private bool mSelecting;

		public MultiSelectTreeview()
		{
			StateImageList = new ImageList();
			foreach (ButtonState state in new[] { ButtonState.Flat, ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive })
			{
				Bitmap box = new Bitmap(16, 16);
				if (state != ButtonState.Flat)
				{
					using (Graphics g = Graphics.FromImage(box))
						ControlPaint.DrawCheckBox(g, 2, 2, 13, 13, state);
				}
				StateImageList.Images.Add(box);
			}
		}

		/// <summary>Set while the tree shows a context menu of the caller's own instead of each node's.</summary>
		public bool OverrideContextMenu { get; set; }

		/// <summary>Whether the selected nodes may be dragged.</summary>
		public bool AllowDrag { get; set; }

		/// <summary>True while nodes of this tree are being dragged.</summary>
		public bool IsDragging { get; private set; }

		/// <summary>The selected nodes, in the order they were selected.</summary>
		public ArrayList SelectedNodes
		{
			get { return mSelectedNodes; }
		}

		/// <summary>The node last selected; setting it selects that node alone.</summary>
		public new TreeNode SelectedNode
		{
			get { return base.SelectedNode; }
			set { SelectNodes(value == null ? new ArrayList() : new ArrayList { value }); }
		}

		/// <summary>Makes the given nodes the selection, the first of them the current node.</summary>
		public void SelectNodes(ArrayList nodes)
		{
			ClearSelection();
			foreach (TreeNode node in nodes)
				AddToSelection(node);
			mAnchorNode = nodes.Count > 0 ? (TreeNode)nodes[0] : null;
			SetCurrentNode(mAnchorNode);
			OnSelectionChanged();
		}

		/// <summary>The selected nodes in the order they stand in the tree.</summary>
		public ArrayList GetOrderedSelection()
		{
			return new ArrayList(AllNodes(Nodes).Where(mSelectedNodes.Contains).ToArray());
		}

		/// <summary>
		/// The selection rules of a click on a node: alone it selects the node only; with Ctrl it adds the
		/// node to the selection or takes it out; with Shift it selects the visible nodes from the last
		/// node clicked without Shift to this one.
		/// </summary>
		protected void SelectByClick(TreeNode node, Keys modifiers)
		{
			if ((modifiers & Keys.Shift) != 0 && mAnchorNode != null && mAnchorNode.TreeView == this)
			{
				ClearSelection();
				TreeNode n = mAnchorNode;
				while (n != null && n != node)
					n = n.NextVisibleNode;
				// the anchor comes first when the clicked node follows it among the visible nodes
				TreeNode first = n != null ? mAnchorNode : node, last = n != null ? node : mAnchorNode;
				for (n = first; n != null; n = n.NextVisibleNode)
				{
					AddToSelection(n);
					if (n == last)
						break;
				}
			}
			else if ((modifiers & Keys.Control) != 0)
			{
				if (mSelectedNodes.Contains(node))
					RemoveFromSelection(node);
				else
					AddToSelection(node);
				mAnchorNode = node;
			}
			else
			{
				ClearSelection();
				AddToSelection(node);
				mAnchorNode = node;
			}
			SetCurrentNode(mSelectedNodes.Contains(node) ? node : null);
			OnSelectionChanged();
		}

		/// <summary>Called after the selection changed.</summary>
		protected virtual void OnSelectionChanged()
		{
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Left && HitTest(e.Location).Location == TreeViewHitTestLocations.StateImage
				&& e.Node.StateImageIndex > 0 && !mFixedCheckNodes.Contains(e.Node))
			{
				// a click on the node's check box turns it on or off
				SetCheckState(e.Node, e.Node.StateImageIndex == 2 ? 1 : 2, true);
			}
			else if (e.Button == MouseButtons.Left || !mSelectedNodes.Contains(e.Node))
			{
				// a right click on a node that is not selected selects it alone
				SelectByClick(e.Node, e.Button == MouseButtons.Left ? ModifierKeys : Keys.None);
			}
			base.OnNodeMouseClick(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			// a node reached with the keyboard becomes the selection; the mouse's selection is made on its click
			if (!mSelecting && e.Action == TreeViewAction.ByKeyboard)
				SelectByClick(e.Node, Keys.None);
			base.OnAfterSelect(e);
		}

		private void SetCurrentNode(TreeNode node)
		{
			mSelecting = true;
			try
			{
				base.SelectedNode = node;
			}
			finally
			{
				mSelecting = false;
			}
		}

		private void AddToSelection(TreeNode node)
		{
			if (mSelectedNodes.Contains(node))
				return;
			mSelectedNodes.Add(node);
			mNodeColors[node] = new[] { node.BackColor, node.ForeColor };
			node.BackColor = SystemColors.Highlight;
			node.ForeColor = SystemColors.HighlightText;
		}

		private void RemoveFromSelection(TreeNode node)
		{
			mSelectedNodes.Remove(node);
			Color[] colors;
			if (mNodeColors.TryGetValue(node, out colors))
			{
				node.BackColor = colors[0];
				node.ForeColor = colors[1];
				mNodeColors.Remove(node);
			}
		}

		private void ClearSelection()
		{
			foreach (TreeNode node in mSelectedNodes.ToArray())
				RemoveFromSelection(node);
		}

		/// <summary>Every node under the given ones, depth first, in the order of the tree.</summary>
		private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in AllNodes(node.Nodes))
					yield return child;
			}
		}

		/// <summary>The first node, depth first, whose Tag is the given object.</summary>
		public TreeNode FindTreeNodeTag(object tag)
		{
			return FindTreeNodeTag(tag, Nodes);
		}

		/// <summary>The first node among the given ones and under them whose Tag is the given object.</summary>
		public TreeNode FindTreeNodeTag(object tag, TreeNodeCollection nodes)
		{
			return AllNodes(nodes).FirstOrDefault(n => n.Tag == tag);
		}

		/// <summary>The first node, depth first, with the given text.</summary>
		public TreeNode FindTreeNode(string text)
		{
			return FindTreeNode(text, Nodes);
		}

		/// <summary>The first node among the given ones and under them with the given text.</summary>
		public TreeNode FindTreeNode(string text, TreeNodeCollection nodes)
		{
			return AllNodes(nodes).FirstOrDefault(n => n.Text == text);
		}

		/// <summary>The node of this tree with the same tag and text as the given node (which may be another tree's).</summary>
		public TreeNode FindTreeNode(TreeNode node)
		{
			return AllNodes(Nodes).FirstOrDefault(n => n.Tag == node.Tag && n.Text == node.Text);
		}

		/// <summary>
		/// Loads the children of every node that fills them when first expanded (each gets the
		/// BeforeExpand call), without expanding it.
		/// </summary>
		public void LoadNodes()
		{
			for (int i = 0; i < Nodes.Count; i++)
				LoadNodes(Nodes[i]);
		}

		private void LoadNodes(TreeNode node)
		{
			if (node.Nodes.Count > 0 && !node.IsExpanded)
				OnBeforeExpand(new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown));
			for (int i = 0; i < node.Nodes.Count; i++)
				LoadNodes(node.Nodes[i]);
		}

		/// <summary>
		/// Shows a check box on the node and all nodes under it (state 1), or none (0); other states are
		/// those of TreeNodeCheckState. Each box can be clicked again.
		/// </summary>
		public void SetCheckboxState(TreeNode node, int state)
		{
			SetCheckState(node, state, true);
			foreach (TreeNode child in node.Nodes)
				SetCheckboxState(child, state);
		}

		public void SetCheckboxState(TreeNode node, TreeNodeCheckState state)
		{
			SetCheckboxState(node, (int)state);
		}

		/// <summary>Sets the check box of this node only; a box that is not clickable keeps its state on a click.</summary>
		public void SetCheckState(TreeNode node, int state, bool clickable)
		{
			node.StateImageIndex = state;
			if (clickable)
				mFixedCheckNodes.Remove(node);
			else
				mFixedCheckNodes.Add(node);
		}

		public void SetCheckState(TreeNode node, TreeNodeCheckState state, bool clickable)
		{
			SetCheckState(node, (int)state, clickable);
		}

		/// <summary>A check box state as a CheckState: Unchecked shows no box, Checked an empty one, Indeterminate a checked one.</summary>
		public void SetCheckState(TreeNode node, CheckState state, bool clickable)
		{
			SetCheckState(node, (int)state, clickable);
		}

		public void SetCheckState(TreeNode node, CheckState state)
		{
			SetCheckState(node, (int)state, true);
		}

		/// <summary>Where the given point (in client coordinates) is over the node.</summary>
		protected NodeOverMode GetNodeOverMode(TreeNode node, Point point)
		{
			if (node == null)
				return NodeOverMode.No_Mode;
			Rectangle bounds = node.Bounds;
			int third = Math.Max(1, bounds.Height / 3);
			if (point.Y < bounds.Top + third)
				return NodeOverMode.Top;
			if (point.Y >= bounds.Bottom - third)
				return NodeOverMode.Bottom;
			return NodeOverMode.Middle;
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			if (AllowDrag && node != null)
			{
				if (!mSelectedNodes.Contains(node))
					SelectByClick(node, Keys.None);
				IsDragging = true;
				try
				{
					DoDragDrop(new DragDropNodes(node, GetOrderedSelection()), DragDropEffects.Move | DragDropEffects.Copy);
				}
				finally
				{
					IsDragging = false;
				}
			}
			base.OnItemDrag(e);
		}

		/// <summary>
		/// Nodes of this tree may be dropped on any node that is not one of them nor under one of them:
		/// moved, or copied with Ctrl.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			DragDropNodes payload = e.Data.GetData(typeof(DragDropNodes)) as DragDropNodes;
			TreeNode target = GetNodeAt(PointToClient(new Point(e.X, e.Y)));
			e.Effect = DragDropEffects.None;
			if (payload != null && target != null && target.TreeView == this && !IsUnderDraggedNode(target, payload))
				e.Effect = (e.KeyState & 8) != 0 ? DragDropEffects.Copy : DragDropEffects.Move;
		}

		private static bool IsUnderDraggedNode(TreeNode target, DragDropNodes payload)
		{
			for (TreeNode n = target; n != null; n = n.Parent)
			{
				if (payload.TreeNodes.Contains(n))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Dropped nodes go before the node under the mouse (its upper third), after it (its lower third),
		/// or at the end of its children (its middle); moved, or copied when the drag's effect is Copy.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			DragDropNodes payload = e.Data.GetData(typeof(DragDropNodes)) as DragDropNodes;
			Point point = PointToClient(new Point(e.X, e.Y));
			TreeNode target = GetNodeAt(point);
			if (payload == null || target == null || target.TreeView != this || IsUnderDraggedNode(target, payload))
				return;
			NodeOverMode mode = GetNodeOverMode(target, point);
			ArrayList dropped = new ArrayList();
			BeginUpdate();
			foreach (TreeNode node in payload.TreeNodes)
			{
				TreeNode moved = e.Effect == DragDropEffects.Copy ? (TreeNode)node.Clone() : node;
				if (moved == node)
					node.Remove();
				if (mode == NodeOverMode.Middle)
					target.Nodes.Add(moved);
				else
				{
					TreeNodeCollection siblings = target.Parent == null ? Nodes : target.Parent.Nodes;
					siblings.Insert(mode == NodeOverMode.Top ? target.Index : target.Index + 1 + dropped.Count, moved);
				}
				dropped.Add(moved);
			}
			EndUpdate();
			SelectNodes(dropped);
		}
	}
}
