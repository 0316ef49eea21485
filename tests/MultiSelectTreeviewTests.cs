/*
 * Tests of the multi-select tree's click selection: a subclass exposes the protected click handler
 * with modifier keys, Crea builds a small tree, and each test clicks nodes and compares the
 * selection, in click order and in tree order, by the nodes' texts.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Quatania.Tests
{
	public class MultiSelectTreeviewTests
	{
		/// <summary>The editor's multi-select tree, clicked as the mouse clicks it (with the modifier keys held).</summary>
		class Albero : MultiSelectTreeview.MultiSelectTreeview
		{
			/// <summary>
			/// Exposes the protected SelectByClick so tests can pass modifier keys.
			/// </summary>
			public void Clic(TreeNode nodo, Keys tasti = Keys.None) => SelectByClick(nodo, tasti);
		}

		/// <summary>a (a1, a2), b (b1, collapsed), c</summary>
		static Albero Crea(out TreeNode[] n)
		{
			Albero albero = new Albero();
			TreeNode a = albero.Nodes.Add("a"), b = albero.Nodes.Add("b"), c = albero.Nodes.Add("c");
			TreeNode a1 = a.Nodes.Add("a1"), a2 = a.Nodes.Add("a2"), b1 = b.Nodes.Add("b1");
			a.Expand();
			// Indexes: 0 a, 1 a1, 2 a2, 3 b, 4 b1, 5 c.
			n = new[] { a, a1, a2, b, b1, c };
			return albero;
		}

		static string Testi(IEnumerable nodi) => string.Join(",", nodi.Cast<TreeNode>().Select(t => t.Text));

		[Fact]
		public void CtrlClickAddsAndRemovesAPlainClickSelectsOneAndTheOrderedSelectionFollowsTheTree()
		{
			Albero albero = Crea(out TreeNode[] n);
			albero.Clic(n[5]);
			albero.Clic(n[2], Keys.Control);
			albero.Clic(n[0], Keys.Control);
			// SelectedNodes keeps click order; GetOrderedSelection follows the tree.
			Assert.Equal("c,a2,a", Testi(albero.SelectedNodes));
			Assert.Equal("a,a2,c", Testi(albero.GetOrderedSelection()));
			albero.Clic(n[2], Keys.Control);
			Assert.Equal("a,c", Testi(albero.GetOrderedSelection()));
			albero.Clic(n[1]);
			Assert.Equal("a1", Testi(albero.SelectedNodes));
			Assert.Same(n[1], albero.SelectedNode);
		}

		[Fact]
		public void ShiftClickSelectsTheVisibleNodesFromTheLastClickedOneEitherWay()
		{
			Albero albero = Crea(out TreeNode[] n);
			albero.Clic(n[1]);
			albero.Clic(n[5], Keys.Shift);
			// b1 is left out because b is collapsed.
			Assert.Equal("a1,a2,b,c", Testi(albero.GetOrderedSelection()));
			// the anchor stays a1: upwards from it, and the earlier range is dropped
			albero.Clic(n[0], Keys.Shift);
			Assert.Equal("a,a1", Testi(albero.GetOrderedSelection()));
		}
	}
}
