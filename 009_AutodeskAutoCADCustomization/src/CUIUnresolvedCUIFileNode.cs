/*
 * Shows a partial-file reference that could not be resolved, labelled with its menu group name and
 * a localized unresolved marker. Unload removes the reference from the parent file and the
 * document registry and detaches the node. Browse reopens a file through the customize view and
 * repopulates the tree. Both entries are enabled only while the parent file is not read-only.
 */
using System;
using System.Text;
using System.Windows.Forms;
using StringCollection = System.Collections.Specialized.StringCollection;

using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Colors.Internal;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIUnresolvedCUIFileNode : CUIItemTreeNode
	{
		/// <summary>
		/// The section serves as both the node's file and its tag, so the unload handler can read
		/// the file name from Tag.
		/// </summary>
		internal CUIUnresolvedCUIFileNode(CustomizationSection cui)
			: base(cui, cui, NodeTypes.UnresolvedCUIFile, TreeNodeImageIndex.PartialCUIFile, cui.MenuGroupName, false)
		{
			UpdateLabel();
		}

		internal override void UpdateLabel()
		{
			Text = mCUIFile.MenuGroupName + " (" + LocalResources.GetString("WS_TREE_Unresolved_Node_1") + ")";
		}

		protected override bool IsEditEnable
		{
			get
			{
				return !(mCUIFile.ParentCUI.ReadOnly);
			}
		}

		protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			var fn = System.IO.Path.GetFileName(CUIFile.CUIFileName).ToUpper();
			addMenuItemEx(cm, string.Format(LocalResources.GetString("CM_UnloadCUIFile"),fn), new EventHandler(cm_Unload_Click), IsEditEnable);
			addMenuItem(cm, "CM_Browse", new EventHandler( cm_Browse_Click ), IsEditEnable );
		}

		void cm_Unload_Click(object sender, EventArgs e)
		{
			CUIParent.CUIFile.RemovePartialMenu(CUIFile);
			Document.RemovePartialFile((Tag as CustomizationSection).CUIFileName);
			MSTreeView.SelectedNode = Parent;
			Remove();
		}

		void cm_Browse_Click(object sender, EventArgs e)
		{
			CustomizeTreeView tv = TreeView.Parent.Parent as CustomizeTreeView;
			if ( tv == null )
				return;

			Document newDoc = tv.OnReopen();
			if ( newDoc != null )
			{
				// Captured before Remove, since this node may no longer belong to the tree
				// afterwards.
				MultiSelectTreeview msTv = MSTreeView;
				// If the chosen file's base name differs, ignoring case, the old reference is
				// dropped and this node detached. Repopulation runs either way, and the new file's
				// node is selected and expanded if found.
				if ( !Util.IsEqualNoCase( CUIFile.CUIFileBaseName, newDoc.CUIFile.CUIFileBaseName ) )
				{
					CUIParent.CUIFile.RemovePartialMenu(CUIFile.CUIFileName, null);
					Remove();
				}
				tv.OnRepopulate();
				TreeNode node = msTv.FindTreeNodeTag(newDoc.CUIFile);
                if (node != null)
                {
                    msTv.SelectedNode = node;
                    node.Expand();
                }
            }
		}
	}
}
