/*
 * Lists the dockable windows of one workspace as child nodes, after reloading the collection from
 * the registry. The dashboard window is skipped when the dashboard is turned off. The context menu
 * follows the same populate-mode rule as the other workspace containers.
 */
namespace Autodesk.AutoCAD.Customization
{
	internal class CUIWSDockableWindowsNode : CUIContainerTreeNode
	{
		public CUIWSDockableWindowsNode(WorkspaceDockableWindowCollection dockableWindows, CustomizationSection cui)
            : base(cui, dockableWindows, NodeTypes.Unknown, TreeNodeImageIndex.DockableWindows, "TV_DockableWindows", true)
		{
		}

        internal override void PopulateChildNodes()
        {
            WorkspaceDockableWindowCollection windows = Tag as WorkspaceDockableWindowCollection;
            // The collection is reloaded from the registry on every populate, before any node is
            // built.
            windows.PopulateFromRegistry();

            foreach (WorkspaceDockableWindow esw in windows)
            {
				// This is the same class ID that CUIDockableWindowTreeNode maps to the dashboard
				// image. It is hidden when TreeViewControl.EnableDashboard is false.
				if (!TreeViewControl.EnableDashboard && esw.ClassName == "{12F4DCC5-8FDB-4937-8387-E628D5C2ABBF}")
				{
					continue;
				}
                CUIDockableWindowTreeNode cdwtn = new CUIDockableWindowTreeNode(esw, mCUIFile);
                Nodes.Add(cdwtn);
            }
        }
        protected override bool EnableContextMenu
        {
            get
            {
                // Inside a WorkspaceTreeView the menu is enabled only in populate-workspace mode;
                // in any other host it is always enabled.
                WorkspaceTreeView cTv = (this.TreeView.Parent.Parent as WorkspaceTreeView);
                if (cTv != null && !cTv.InPopulateWorkspaceMode)
                {
                    return false;
                }
                return true;
            }
        }
	}
}
