/*
 * A user control that shows one workspace as a tree, with one button that switches between
 * starting and finishing populate mode, and a hint label. PopulateWorkspace rebuilds the tree from
 * a source node. EnterPopulateWorkspaceMode sets a mode flag, turns top-level nodes blue,
 * overrides the context menu and turns the button into Done, and ExitPopulateWorkspaceMode
 * reverses these steps. The button's Tag decides which MainForm method a click calls. The hint
 * label is re-checked after every expand or collapse, and it hides once any child of the root is
 * expanded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

namespace Autodesk.AutoCAD.Customization
{
    public class WorkspaceTreeView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button popOrDonebutton;
		private System.Windows.Forms.Label floatingLabel;
        private TreeViewControl treeViewControl;
        /// <summary>
        /// Set only by PopulateWorkspace, and to the source node passed in, not to the copy built
        /// in this tree.
        /// </summary>
        private CUIWorkspaceNode mCurrWorkspaceNode;
        private System.ComponentModel.Container components = null;

        public WorkspaceTreeView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Set after InitializeComponent, so these colors replace the Control background the
            // designer code gives the label.
            floatingLabel.BackColor = treeViewControl.TreeView.BackColor;
            floatingLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            treeViewControl.TreeView.AfterExpand += new TreeViewEventHandler(TreeView_AfterExpand);
            treeViewControl.TreeView.AfterCollapse += new TreeViewEventHandler(TreeView_AfterCollapse);
		}

        public TreeViewControl TreeViewControl
        {
            get
            {
                return treeViewControl;
            }
        }

        public CUIWorkspaceNode WorkspaceNode
        {
            get
            { return mCurrWorkspaceNode; }
        }

        /// <summary>
        /// The hint text follows mPopWorkspaceMode, which this method leaves unchanged. The button
        /// is reset to Populate, or disabled if the section is read-only.
        /// </summary>
        public void PopulateWorkspace(CUIWorkspaceNode wsNodeFrom)
        {
            treeViewControl.ClearTree();
            showFloatingText();
            toggleButton(false, wsNodeFrom.CUIFile);
            populateWorkspace(wsNodeFrom);
            mCurrWorkspaceNode = wsNodeFrom;
        }

        /// <summary>
        /// True between EnterPopulateWorkspaceMode and ExitPopulateWorkspaceMode, and picks the
        /// hint text in showFloatingText.
        /// </summary>
        bool mPopWorkspaceMode = false;

        internal bool InPopulateWorkspaceMode
        {
            get
            { return mPopWorkspaceMode; }
        }

        public void EnterPopulateWorkspaceMode(CUIWorkspaceNode wsNode)
        {
            // The flag is set first so showFloatingText picks the add-content hint.
            mPopWorkspaceMode = true;
            toggleButton(false, wsNode.CUIFile);
            showFloatingText();
            populateWorkspace(wsNode);
            
            // Iterates only the tree's top-level nodes, not their children.
            foreach (TreeNode tNode in treeViewControl.TreeView.Nodes)
            {
                TreeViewControl.SetTextColor(tNode, Color.Blue);
            }
            treeViewControl.TreeView.OverrideContextMenu = true;
            // The button becomes Done only after the tree is rebuilt. For a read-only section it
            // stays disabled instead.
            toggleButton(true, wsNode.CUIFile);
        }

        private void showFloatingText()
        {
            floatingLabel.Show();
            if (mPopWorkspaceMode)
            {
                floatingLabel.Text = LocalResources.GetString("DLG_AddContentPopulateWorkspace");
            }
            else
            {
                floatingLabel.Text = LocalResources.GetString("DLG_ClickPopulateWorkspace");
            }
        }

        /// <summary>
        /// Undoes EnterPopulateWorkspaceMode without rebuilding the tree. A null section skips the
        /// read-only check, so the button is always re-enabled here as Populate.
        /// </summary>
        public void ExitPopulateWorkspaceMode()
        {
            mPopWorkspaceMode = false;
            toggleButton(false, null);
            treeViewControl.TreeView.OverrideContextMenu = false;
            foreach (TreeNode tNode in treeViewControl.TreeView.Nodes)
            {
                TreeViewControl.SetTextColor(tNode, SystemColors.ControlText);
            }
            updateFloatingLabel();
        }

        /// <summary>
        /// A read-only section disables the button and returns before the text or Tag change, so
        /// the Tag keeps its last value. Otherwise the button is enabled and set to Done (Tag
        /// false) or Populate (Tag true).
        /// </summary>
        private void toggleButton(bool showDone, CustomizationSection cui)
        {
            if (cui != null && cui.ReadOnly)
            {
                popOrDonebutton.Enabled = false;
                return;
            }

            if (!popOrDonebutton.Enabled)
            {
                popOrDonebutton.Enabled = true;
            }

            if (showDone)
            {
                popOrDonebutton.Text = LocalResources.GetString("DLG_Button_Done");
                popOrDonebutton.Tag = false; // false for done
            }
            else
            {
                popOrDonebutton.Text = LocalResources.GetString("DLG_Button_PopulateWorkspace");
                popOrDonebutton.Tag = true; // true for populate
            }
        }

        /// <summary>
        /// Adds a new root node for the same Workspace and section rather than wsNodeFrom itself,
        /// which may already sit in another tree. BeginUpdate and EndUpdate hold off redraws while
        /// the children are added and the root is expanded.
        /// </summary>
        private void populateWorkspace(CUIWorkspaceNode wsNodeFrom)
        {
            Workspace ws = wsNodeFrom.Tag as Workspace;
            treeViewControl.ClearTree();

            MultiSelectTreeview tView = treeViewControl.TreeView;

            tView.BeginUpdate();
            CUIWorkspaceNode wsNode = new CUIWorkspaceNode(ws, wsNodeFrom.CUIFile);
            tView.Nodes.Add(wsNode);
            wsNode.updateActiveLabel();
            populateWorkspace(wsNode, ws, wsNodeFrom.CUIFile);
            wsNode.Expand();
            tView.EndUpdate();
        }

        /// <summary>
        /// Needs an existing root, since it reads tView.Nodes[0] before rebuilding. Expanded states
        /// are matched by position: if the old root had children [collapsed, expanded, collapsed]
        /// and the new root has four, only the second is expanded, and the fourth, past the saved
        /// array, stays collapsed.
        /// </summary>
        public void RePopulateWorkspace(CUIWorkspaceNode wsNode, ArrayList checkedTagNodes)
        {
            MultiSelectTreeview tView = treeViewControl.TreeView;
            bool[] nodesExpandedSt = new bool[tView.Nodes[0].Nodes.Count];
            int i = 0;
            foreach (TreeNode tNode in tView.Nodes[0].Nodes)
            {
                nodesExpandedSt[i++] = tNode.IsExpanded;
            }
            populateWorkspace(wsNode);
            i = 0;
            foreach (TreeNode tNode in tView.Nodes[0].Nodes)
            {
                if (i < nodesExpandedSt.Length)
                {
                    if (nodesExpandedSt[i++])
                    {
                        tNode.Expand();
                    }
                }
                // Every child turns blue whatever its saved state, matching populate mode.
                TreeViewControl.SetTextColor(tNode, Color.Blue);
            }

            // keep what was selected...
            if (checkedTagNodes.Count > 0) {
                ArrayList keepSelected = new ArrayList();
                foreach (object nTag in checkedTagNodes)
                {
                     TreeNode nTreeNodeToSelect =  tView.FindTreeNodeTag(nTag);
                     if (nTreeNodeToSelect != null)
                     {
                         keepSelected.Add(nTreeNodeToSelect);
                     }
                }
                tView.SelectNodes(keepSelected);
            }
        }

        /// <summary>
        /// This overload ignores ws and cui and lets the node fill its own children.
        /// </summary>
        private void populateWorkspace(CUIWorkspaceNode wsNode,Workspace ws,CustomizationSection cui)
        {
            wsNode.PopulateChildNodes();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceTreeView));
			this.treeViewControl = new TreeViewControl();
			this.popOrDonebutton = new System.Windows.Forms.Button();
			this.floatingLabel = new Label();
			this.SuspendLayout();
			// 
			// treeViewControl
			// 
			resources.ApplyResources(this.treeViewControl, "treeViewControl");
			this.treeViewControl.Name = "treeViewControl";
			// 
			// popOrDonebutton
			// 
			resources.ApplyResources(this.popOrDonebutton, "popOrDonebutton");
			this.popOrDonebutton.Name = "popOrDonebutton";
			this.popOrDonebutton.Click += new System.EventHandler(this.popWspace_Click);
			// 
			// floatingLabel
			// 
			resources.ApplyResources(this.floatingLabel,"floatingLabel");
			this.floatingLabel.BackColor = System.Drawing.SystemColors.Control;
			this.floatingLabel.Name = "floatingLabel";
			this.floatingLabel.UseWaitCursor = true;
			// 
			// WorkspaceTreeView
			// 
			this.Controls.Add(this.floatingLabel);
			this.Controls.Add(this.treeViewControl);
			this.Controls.Add(this.popOrDonebutton);
			this.Name = "WorkspaceTreeView";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Unboxing the Tag set by toggleButton chooses between starting and finishing populate
		/// mode on the shared MainForm.mainTab.
		/// </summary>
		private void popWspace_Click(object sender, System.EventArgs e)
		{
			MainForm mForm = MainForm.mainTab;
			if ((bool)popOrDonebutton.Tag)
			{
				mForm.PopulateWorkspaceMode();
			}
			else
			{
				mForm.PopuplateWorkspaceModeDone();
			}
		}

		private void TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			updateFloatingLabel();
		}

		private void TreeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			updateFloatingLabel();
		}

		/// <summary>
		/// An empty tree leaves the label as it is. For example, with the root expanded, child A
		/// collapsed and child B expanded, the label hides, and collapsing B shows it again.
		/// </summary>
		private void updateFloatingLabel()
		{
			System.Windows.Forms.TreeView tView = treeViewControl.TreeView;
			if (tView.Nodes.Count == 0)
			{
				return;
			}
			TreeNode rootNode = tView.Nodes[0];
			bool allCollapsed = true;
			// A collapsed root counts as all collapsed, even if its children still hold an
			// expanded state.
			if (rootNode.IsExpanded)
				foreach (TreeNode tNode in rootNode.Nodes)
				{
					if (tNode.IsExpanded)
					{
						allCollapsed = false;
						break;
					}
				}
			if (allCollapsed)
			{
				showFloatingText();
			}
			else
			{
				floatingLabel.Hide();
			}
		}
	}
   
}
