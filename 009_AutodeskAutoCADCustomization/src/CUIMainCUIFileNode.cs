/*
 * Shows a loaded customization file as a tree node. Its label is the menu group name plus a
 * read-only or project suffix. Its context menu offers rename, restore-backup and reset, and a
 * rename writes the menu group name. EnterPopulateWorkspaceMode and ExitPopulateWorkspaceMode work
 * as a pair through mHiddenNodes and mPartialCuiFilesIndex. Entry sets checkboxes on the menu,
 * toolbar, panel, ribbon-tab and partial-file children and detaches the other children. Exit
 * reattaches those children, puts the partial-file list back at its old index and clears the
 * checkboxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using StringCollection = System.Collections.Specialized.StringCollection;

using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Colors.Internal;
using Autodesk.AutoCAD.Internal;
using System.Windows.Forms.Design;

namespace Autodesk.AutoCAD.Customization
{
	internal class CUIMainCUIFileNode : CUIContainerTreeNode
	{
		/// <summary>
		/// Holds the children detached by EnterPopulateWorkspaceMode; ExitPopulateWorkspaceMode
		/// puts them back and then empties the list.
		/// </summary>
		protected ArrayList mHiddenNodes = new ArrayList();
		/// <summary>
		/// Index of the partial-files child, recorded on entry to workspace mode; -1 means none was
		/// seen, and exit then leaves the last child where it is.
		/// </summary>
		int mPartialCuiFilesIndex = -1;
		
		/// <summary>
		/// Lets subclasses choose the node type and image; the tag stays null here until the
		/// subclass sets it after this constructor returns.
		/// </summary>
		protected CUIMainCUIFileNode( CustomizationSection cuiFile, NodeTypes nodeType, TreeNodeImageIndex imageIndex) 
            : base(cuiFile, null, nodeType, imageIndex, null, false)
		{
			UpdateLabel();
		}

		public CUIMainCUIFileNode(CustomizationSection cuiFile)
			: base(cuiFile, null, NodeTypes.Unknown, TreeNodeImageIndex.AutoCAD, null, false)
		{
			string d = CUIFile != null ? CUIFile.MenuGroupName : Text;
			// The section becomes the tag so that the CustomizationSection property and setNewName
			// can reach it.
			Tag = cuiFile;
			UpdateLabel();
		}

		/// <summary>
		/// The label is the menu group name with an optional parenthesised suffix, e.g. a
		/// read-only, non-enterprise, non-shared file "ACAD" becomes "ACAD (" plus the DLG_ReadOnly
		/// text plus ")".
		/// </summary>
		internal override void UpdateLabel()
		{
			Text = mCUIFile.MenuGroupName;
			var s = string.Empty;
			if(CUIFileDoc.Project.Source == ProjectSourceType.SharedProject) 
			{
				var hasName = !string.IsNullOrEmpty(CUIFileDoc.Project.Name);
				// && binds tighter than ||, so this is true for a writable ACC file, or for a
				// non-ACC file that is not read-only; only then is the plain project name used.
				if(CUIFileDoc.Project.IsACCFile && CUIFileDoc.Project.IsACCWritable || !CUIFileDoc.Project.IsACCFile && mCUIFile.ReadOnly == false) 
				{
					if(hasName) s = CUIFileDoc.Project.Name;
				}
				else 
					s = hasName ? 
                        string.Format(LocalResources.GetString("DLG_Project_ReadOnly"), CUIFileDoc.Project.Name) :
						LocalResources.GetString("DLG_ReadOnly");
			} 
			else if(mCUIFile.ReadOnly) 
			{
				// The path is compared without regard to case, so any casing of the enterprise
				// path gets the enterprise read-only wording.
				if(string.Compare(mCUIFile.CUIFileName, MainForm.EnterpriseCUIPath, StringComparison.OrdinalIgnoreCase) == 0)
					s = LocalResources.GetString("DLG_EnterpriseReadOnly");
				else 
					s = LocalResources.GetString("DLG_ReadOnly");
			}
			if(!string.IsNullOrEmpty(s)) Text += " (" + s + ")";
		}
		/// <summary>
		/// Null when the tag is not a section, including while the protected constructor has left
		/// the tag unset.
		/// </summary>
		private CustomizationSection CustomizationSection { get { return Tag as CustomizationSection; } }

        /// <summary>
        /// Writes the new name into the menu group and marks every item collection modified so the
        /// whole group counts as changed; with no section tag it does nothing.
        /// </summary>
        protected override void setNewName(string name)
        {
			if(CustomizationSection != null) 
            {
				CustomizationSection.MenuGroup.Name = name;
                CUIFile.MenuGroup.SetModifiedItems(MenuGroup.ItemsCollection.All);
            }
        }

        protected override string getName()
        {
			return mCUIFile.MenuGroupName;
        }

		/// <summary>
		/// Editing is off for a read-only file, and also for a shared-project ACC file that is not
		/// writable; with no document, only the read-only check applies.
		/// </summary>
		protected virtual bool IsEditEnabled
		{
			get
			{
				if (mCUIFile.ReadOnly) 
				{
					return false;						
				}
				if (CUIFileDoc!=null)
				{
					if (CUIFileDoc.Project.Source == ProjectSourceType.SharedProject) 
					{
						if (CUIFileDoc.Project.IsACCFile 
							&& !CUIFileDoc.Project.IsACCWritable) 
						{
								return false;
						}
					}
				}
				return true;
			}
        }
        protected override void addContextMenuItems(ContextMenuStrip cm)
		{
			// Passing a null rename handler keeps a non-editable file from being renamed through
			// the menu; delete never gets a handler here.
			var renameHandler = IsEditEnabled ? new EventHandler(cm_Rename_Click) : null;
			addContextMenuRenameDelete(cm, renameHandler, null, false);
			// The upper-cased file name without its folder fills the restore and reset labels,
			// which are enabled by the document's CanBeRestored and CanBeReset flags.
			var fn = System.IO.Path.GetFileName(CUIFile.CUIFileName).ToUpper();
			addMenuItemEx(cm, string.Format(LocalResources.GetString("CM_RestoreBakCUIFile"), fn), new EventHandler(cm_Restore_Click), CUIFileDoc.CanBeRestored);
			addMenuItemEx(cm, string.Format(LocalResources.GetString("CM_ResetCUIFile"), fn), new EventHandler(cm_Reset_Click), CUIFileDoc.CanBeReset);
		}
		internal override void cm_Rename_Click(object sender, EventArgs e)
		{
			// Repeats the editability check so the base rename runs only for an editable file.
			if (IsEditEnabled) base.cm_Rename_Click(sender, e);
		}

		private void cm_Reset_Click(object sender, EventArgs e)
		{
			handleRestoreReset(true);
		}

		private void cm_Restore_Click(object sender, EventArgs e)
		{
			handleRestoreReset(false);
		}

		/// <summary>
		/// Shared by reset (true) and restore (false). It fills a task-dialog template with the
		/// file path and goes on only on Yes. Then it restores the document, repopulates the tree
		/// keeping the current node, reinitialises the current workspace and gives focus back to
		/// the tree control.
		/// </summary>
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
			// The customize view is the grandparent control of this node's tree view.
			var tv = TreeView.Parent.Parent as CustomizeTreeView;
			tv.OnRepopulateKeepCurrent();
			MainForm.initWSCURRENT();
			tv.TreeViewControl.Select();
		}

		protected override bool itemExist(string name)
		{
            var fn = name.ToUpper();
            // An upper-cased name that equals the node text exactly never counts as taken, e.g.
            // "acad" against text "ACAD"; otherwise the name is taken only if cuiFileFromGroup
            // finds a file for it.
            return fn != Text && cuiFileFromGroup(fn) != null;
		}
		public void EnterPopulateWorkspaceMode(Workspace ws)
		{
			// This node itself is unchecked first; each recognised child then gets its own
			// checkbox state of 1 or 0 as below.
			MSTreeView.SetCheckState(this, CheckState.Unchecked);
			foreach (CUITreeNode n in Nodes)
			{
                if (n is CUIMenusNode)
                {
                    MSTreeView.SetCheckboxState(n, 1);
                    (n as CUIMenusNode).EnterPopulateWorkspaceMode(ws);
                }
                else if (n is CUIToolbarsNode)
                {
                    MSTreeView.SetCheckboxState(n, 1);
                    (n as CUIToolbarsNode).EnterPopulateWorkspaceMode(ws);
                }
                else if (n is CUIQATToolbarsNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    (n as CUIQATToolbarsNode).EnterPopulateWorkspaceMode(ws);
                }
                else if (n is CUIPanelsNode)
                {
                    MSTreeView.SetCheckboxState(n, 1);
                    (n as CUIPanelsNode).EnterPopulateWorkspaceMode(ws); 
                }
                else if (n is CUIPartialCUIFilesNode)
                {
                    // Records where the partial-files list sat so exit can put it back at the same
                    // position.
                    mPartialCuiFilesIndex = n.Index;
                    MSTreeView.SetCheckboxState(n, 0);
                    foreach (Object o in n.Nodes)
                    {
                        CUIPartialCUIFileNode pfn = o as CUITreeNode as CUIPartialCUIFileNode;
                        if (pfn != null) pfn.EnterPopulateWorkspaceMode(ws);
                    }
                }
                else if (n is CUIRootRibbonNode)
				{
					// A lazily loaded ribbon node leaves lazy mode first so that its children
					// exist before they are split into kept and hidden.
					if (n.IsLazyLoaded)
						n.exitLazyLoadMode();
					MSTreeView.SetCheckboxState(n, 0);
					foreach (CUITreeNode cn in n.Nodes)
					{
						// Only the ribbon-tabs child stays under the ribbon node; every other
						// ribbon child is queued to be detached.
						if (cn is CUIRootRibbonTabsNode)
						{
							MSTreeView.SetCheckboxState(cn, 1);
							(cn as CUIRootRibbonTabsNode).EnterPopulateWorkspaceMode(ws);
						}
						else
							mHiddenNodes.Add(cn);
					}
				}
                else if (n is CUIWorkspacesNode && n.CUIFile == Document.MainCuiDoc.CUIFile)
                {
                }
                else
                {
                    // Any other child is hidden, including a workspaces node that does not belong
                    // to the main document's file.
                    mHiddenNodes.Add(n);
                }				
			}
			// Removal waits until the enumeration of Nodes has finished, so the collection is not
			// changed while it is being walked.
			foreach (CUITreeNode n in mHiddenNodes)
				Nodes.Remove(n);
		}

		public void ExitPopulateWorkspaceMode()
		{
            TreeNode removedCUIPartialCUIFilesNode = null;
            if (mPartialCuiFilesIndex != -1)
            {
                // Takes the last child to be the partial-files list. It is detached so that the
                // hidden nodes appended below follow the other children, and then it is reinserted
                // at its recorded index.
                removedCUIPartialCUIFilesNode = LastNode;
                removedCUIPartialCUIFilesNode.Remove();
            }
			foreach (CUITreeNode n in mHiddenNodes)
			{
				// Ribbon panels and contextual tab states were taken from under the ribbon node,
				// so they go back under the ribbon child rather than under this node.
				if (n is CUIRootRibbonPanelsNode || n is CUIRibbonContextualTabStatesNode )
				{
					foreach(TreeNode ttn in Nodes)
					{
						if (ttn is CUIRootRibbonNode)
							ttn.Nodes.Add(n);
					}
				}
				else
					Nodes.Add(n);
				// Each reattached node has its checkbox state reset to 0.
				MSTreeView.SetCheckboxState(n, 0);
			}
            if (mPartialCuiFilesIndex != -1 && removedCUIPartialCUIFilesNode != null)
            {
                Nodes.Insert(mPartialCuiFilesIndex, removedCUIPartialCUIFilesNode);
            }
            mHiddenNodes.Clear();
			// A second pass clears the checkboxes of the recognised children and passes the exit
			// call on to them.
			foreach (CUITreeNode n in Nodes)
			{
                if (n is CUIMenusNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    (n as CUIMenusNode).ExitPopulateWorkspaceMode();
                }
                else if (n is CUIToolbarsNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    (n as CUIToolbarsNode).ExitPopulateWorkspaceMode();
                }
                else if (n is CUIQATToolbarsNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    (n as CUIQATToolbarsNode).ExitPopulateWorkspaceMode();
                }
                else if (n is CUIPanelsNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    (n as CUIPanelsNode).ExitPopulateWorkspaceMode();
                }
                else if (n is CUIPartialCUIFilesNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    foreach (Object o in n.Nodes)
                    {
                        CUIPartialCUIFileNode pfn = o as CUITreeNode as CUIPartialCUIFileNode;
                        if (pfn != null) pfn.ExitPopulateWorkspaceMode();
                    }
                }
                else if (n is CUIRootRibbonNode)
                {
                    MSTreeView.SetCheckboxState(n, 0);
                    foreach (TreeNode ttn in n.Nodes)
                    {
                        if (ttn is CUIRootRibbonTabsNode)
                        {
                            MSTreeView.SetCheckboxState(ttn, 0);
                            (ttn as CUIRootRibbonTabsNode).ExitPopulateWorkspaceMode();
                            // Only the first ribbon-tabs child is handled.
                            break; 
                        }
                    }
                }
            }

        }
	}
}
