/*
 * Shows one partial customization file beneath the partial-files list, and reuses the main file
 * node's label and workspace-mode behaviour. Its menu offers unload, save-as, new menu, toolbar
 * and shortcut menu, rename, restore and reset. The edit entries depend on whether the parent's
 * file is read-only. Unloading removes the file from the parent file and the document registry and
 * then detaches the node, after a prompt that depends on the project source. Reordering is handed
 * to the parent, and drag-and-drop accepts only other partial-file nodes, as siblings.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Internal;
using System.Data;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIPartialCUIFileNode : CUIMainCUIFileNode
	{
		public CUIPartialCUIFileNode(string file, CustomizationSection cui)
			: base(cui, NodeTypes.PartialCUIFile,TreeNodeImageIndex.PartialCUIFile)
		{
			string d = CUIFile != null ? CUIFile.MenuGroupName : Text;
			// The tag is set after the base constructor, so the label built there ran with a null
			// tag.
			Tag = cui;
		}

		internal override TreeNodeCollection OnReorderingNodes(System.Collections.ArrayList nodes, TreeNode insertionNode, bool insertAfter)
		{
			// A drop onto a partial file is handled by the parent list, which reorders the files.
			return parentHandleReordering(nodes, insertionNode, insertAfter);
		}

        protected override void addContextMenuItems(ContextMenuStrip cm)
		{
            // Read once so that every menu entry uses the same value.
            var isEditEnable = IsEditEnable;
			var fn = System.IO.Path.GetFileName(CUIFile.CUIFileName).ToUpper();
			addMenuItemEx(cm, string.Format(LocalResources.GetString("CM_UnloadCUIFile"), fn), new EventHandler(cm_Unload_Click), isEditEnable);
			addMenuItem(cm, "CM_Saveas_Partial", new EventHandler(cm_Saveas_Click), isEditEnable);
			addMenuItemSeparator(cm);
			addMenuItem(cm, "CM_NewMenu", new EventHandler(cm_NewMenu_Click), isEditEnable);
			addMenuItem(cm, "CM_NewToolbar", new EventHandler(cm_NewToolbar_Click), isEditEnable);
            addMenuItem(cm, "CM_NewShortcutMenu", new EventHandler(cm_NewShortcutMenu_Click), isEditEnable);
            // Rename always gets a handler here; the inherited click handler still checks
            // IsEditEnabled before renaming.
            addContextMenuRenameDelete(cm, new EventHandler(cm_Rename_Click), null, false);
			addMenuItemEx(cm, string.Format(LocalResources.GetString("CM_RestoreBakCUIFile"), fn), new EventHandler(cm_Restore_Click), CUIFileDoc.CanBeRestored);
			addMenuItemEx(cm, string.Format(LocalResources.GetString("CM_ResetCUIFile"), fn), new EventHandler(cm_Reset_Click), CUIFileDoc.CanBeReset);
		}

		private void cm_Restore_Click(object sender, EventArgs e)
		{
			handleRestoreReset(false);
		}

		private void cm_Reset_Click(object sender, EventArgs e)
		{
			handleRestoreReset(true);
		}

		private void handleRestoreReset(bool reset)
		{
			var templateInfo = new Dictionary<string, string>();
			templateInfo.Add("PathAndCUIxFileName", CUIFile.CUIFileName);
			var templateName = reset ? AcadTaskDialogs.CUIReset : AcadTaskDialogs.CUIRestoreBackup;
			var td = Autodesk.Windows.TaskDialog.CreateFromFile(AcadTaskDialogs.Source(), templateName, templateInfo);
			var YesButtonId = (int)AcTaskDialogResult.AcTaskDialogResult_Yes;

			if (td.Show(MainForm.mainTab.Handle) != YesButtonId)
				return;
			CUIFileDoc.RestoreBackup(reset);
			var tv = TreeView.Parent.Parent as CustomizeTreeView;
			tv.OnRepopulateKeepCurrent();
			// After repopulation, the last child of the first root node is found again and taken
			// to be the partial-files list; it is expanded along with the node whose document is
			// this one.
			var partialRootNode = (tv as CustomizeTreeView).TreeViewControl.TreeView.Nodes[0].Nodes[(tv as CustomizeTreeView).TreeViewControl.TreeView.Nodes[0].Nodes.Count - 1];
			partialRootNode.Expand();
			// The loop casts each child, so every child of that list must be a
			// CUIPartialCUIFileNode at this point.
			foreach (CUIPartialCUIFileNode n in partialRootNode.Nodes)
			{
				if (n.CUIFileDoc == CUIFileDoc)
					n.Expand();
			}
			tv.TreeViewControl.Select();
		}

		protected override bool IsEditEnable
		{
			get
			{
				// Editable unless the parent node's file is read-only; the parent must be a
				// CUITreeNode.
				return !(Parent as CUITreeNode).CUIFile.ReadOnly;
			}
		}

		void cm_Unload_Click(object sender, EventArgs e)
		{
			// Shared project: mark the file for delayed unload, then remove it. Local project:
			// command link 2 marks and removes, link 3 or cancel keeps the file, and any other
			// result removes without marking. Other sources remove at once.
			bool remove = true;
			if (CUIFileDoc.Project.Source == ProjectSourceType.SharedProject)
			{
				MainForm.mainTab.MarkPartialCUIForDelayedUnload(CUIFile.CUIFileName, ProjectSourceType.SharedProject);
			} else if (CUIFileDoc.Project.Source == ProjectSourceType.LocalProject)
			{
				var templateName = "CUI.UnloadProjectAwareCUIFile";
				var td = Autodesk.Windows.TaskDialog.CreateFromFile(AcadTaskDialogs.Source(), templateName, null);
				var res = td.Show(MainForm.mainTab.Handle);
				if (res == (int)AcTaskDialogResult.AcTaskDialogResult_CommandLink2)
				{
					MainForm.mainTab.MarkPartialCUIForDelayedUnload(CUIFile.CUIFileName, ProjectSourceType.LocalProject);
				}
				else if (res == (int)AcTaskDialogResult.AcTaskDialogResult_CommandLink3 || res == (int)AcTaskDialogResult.AcTaskDialogResult_Cancel)
				{
					remove = false;
				}
			}
			if (remove) RemovePartialCuiFileAndUpdateView();
		}

		private void RemovePartialCuiFileAndUpdateView()
		{
			// The view is fetched before Remove, while this node still belongs to the tree.
			var tv = TreeView.Parent.Parent as CustomizeTreeView;
			CUIParent.CUIFile.RemovePartialMenu(CUIFile);

			Document.RemovePartialFile((Tag as CustomizationSection).CUIFileName);
			// Selection moves to the parent before the node is detached.
			MSTreeView.SelectedNode = Parent;
			Remove();
			var obj = (tv.TheFileNavList.SelectedItem as DataRowView);
			// Null when nothing is selected or the selection is not a DataRowView.
			if (obj == null) return;
			// The command list is rebuilt only when the navigation list shows the all-files entry.
			if (obj.Row.ItemArray[0] as string == LocalResources.GetString("DLG_AllCustomizationFiles"))
				MainForm.mainTab.PopulateCustomizeTabCommandListForAllPartialCuis();
		}

		void cm_Saveas_Click(object sender, EventArgs e)
		{
			// The old name is kept because saving under a new name changes CUIFileName; the
			// parent's reference is then renamed, taking the new name first and the old name
			// second.
			string fileName = CUIFile.CUIFileName;
			Document doc = Document.GetPartialDocument(fileName);
			if (doc != null && MainForm.SaveDocumentAs(doc))
			{
				CUIParent.CUIFile.ReplacePartialMenuName(CUIFile.CUIFileName, fileName);
				((TreeView.Parent.Parent) as CustomizeTreeView).updateMRU();
			}
		}

        private void cm_NewShortcutMenu_Click(object sender, EventArgs e)
        {
            OnNewMenu(true);
        }

        /// <summary>
        /// Hides the inherited list: only partial-file nodes may be dropped here, and only as
        /// siblings.
        /// </summary>
        new public static DropPlayloadType[] AllowedDragDropPayLoadTypes =
			new DropPlayloadType[] { new DropPlayloadType(typeof(CUIPartialCUIFileNode), AllowedDropType.Sibling) };
	}
}
