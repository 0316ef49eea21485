/*
 * Shows the list of partial customization files under a main file. A drag reorder first rewrites
 * the order of names in the file's partial-file collection. It then detaches all children, re-adds
 * them in that order and marks the header section modified. Its menu offers only loading another
 * partial file through the customize view.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Autodesk.Windows;
using System.Collections.Specialized;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIPartialCUIFilesNode : CUIContainerTreeNode
	{
		public CUIPartialCUIFilesNode(CustomizationSection cui)
			: base(cui, null, NodeTypes.PartialCUIFiles, TreeNodeImageIndex.PartialCUIFiles, "TV_PartialCUIFiles", true)
		{
			string d = CUIFile != null ? CUIFile.MenuGroupName : Text;
			Tag = cui;
		}

		internal override TreeNodeCollection OnReorderingNodes(ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			TreeNode insertNode = getInsertionNode(insertionNode, insertAfter);
			// Nothing changes when the drop target's section is itself one of the dragged items.
			if (insertNode == null || !(nodes.Contains(insertNode.Tag)))
			{
				// Reorder the partial cui files in our cui container.
				PartialCuiFileCollection files = mCUIFile.PartialCuiFiles;
				StringCollection movedFiles = new StringCollection();
				// The dragged items are sections, not tree nodes, so their file names are
				// collected.
				foreach (CustomizationSection cs in nodes)
				{
					movedFiles.Add(cs.CUIFileName);
				}

				// The moved names are removed before the target index is looked up, so the index
				// refers to the list without them.
				foreach (string s in movedFiles)
				{
					files.Remove(s);
				}

				CustomizationSection upperNode = (insertNode == null) ? null : insertNode.Tag as CustomizationSection;
				// With no target, the files go to the end. Otherwise they are inserted from the
				// target's index: A,B,C,D moving D with target B gives A,B,C after removal, then B
				// is at 1 and the result is A,D,B,C.
				int insertionIndex = (upperNode == null) ? files.Count : files.IndexOf(upperNode.CUIFileName);
				
				foreach (string s in movedFiles)
				{
					files.Insert(insertionIndex++, s);
				}
				
				// Update the tree to match that order.
				ArrayList nodesToMove = new ArrayList();

				foreach (TreeNode n in Nodes)
				{
					nodesToMove.Add(n);
				}

				foreach (TreeNode n in nodesToMove)
				{
					Nodes.Remove(n);
				}

				foreach (string s in files)
				{
					foreach(TreeNode n in nodesToMove)
					{
						// A child matches when its tag is that file-name string or a section with
						// that file name; a child whose name is not in the collection is not
						// re-added.
						if ((n.Tag is string && n.Tag as string == s) 
							|| (n.Tag is CustomizationSection && (n.Tag as CustomizationSection).CUIFileName == s))
						{
							Nodes.Add(n);
							break;
						}
					}
				}

				nodesToMove.Clear();
				// Marks the header modified so the new order is saved with the file.
				mCUIFile.SetHeaderSectionIsModified();
			}

			return Nodes;
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			addEditMenuItem(cm, "CM_Load_Partial", new EventHandler(cm_Load_Click));
		}

		void cm_Load_Click(object sender, EventArgs e)
		{
			var tv = TreeView.Parent.Parent as CustomizeTreeView;
			if ( tv != null )
				tv.OnOpen();
		}
		/// <summary>
		/// Only partial-file nodes may be dropped here, and only as children.
		/// </summary>
		new public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
			new DropPlayloadType[] { new DropPlayloadType(typeof(CUIPartialCUIFileNode), AllowedDropType.Child) };

	}
}
