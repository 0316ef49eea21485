/*
 * Tree node base for toolbar-like containers that keeps ribbon and dashboard command entries from
 * being dropped or pasted into them. Its allowed-payload table lets item, separator and control
 * nodes land only as children, while toolbar, flyout and menu nodes may also land beside it. Both
 * checks scan all incoming entries and reject the whole operation if any one of them is a
 * dashboard or ribbon control. Otherwise drag-over leaves the effect as it was, and paste defers
 * to the base check.
 */
namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIAbstractToolbarNode.
	/// </summary>
	class CUIAbstractToolbarNode : CUIContainerTreeNode
	{
		/// <summary>
		/// Allowed drag/drop types for this node
		/// </summary>
		public static DropPlayloadType[] AllowedDragDropPayLoadTypes = new DropPlayloadType[]
													  {
														  new DropPlayloadType(typeof(CUIToolbarItemNode),AllowedDropType.Child),
														  new DropPlayloadType(typeof(CUIToolbarItemSeparatorNode),AllowedDropType.Child),
														  new DropPlayloadType(typeof(CUIToolbarControlNode),AllowedDropType.Child),
														  new DropPlayloadType(typeof(CUIToolbarNode), AllowedDropType.Both),
														  new DropPlayloadType(typeof(CUIToolbarFlyoutNode), AllowedDropType.Both),
														  new DropPlayloadType(typeof(CUIMenuNode),AllowedDropType.Both)
													  };
		protected CUIAbstractToolbarNode(CustomizationSection cuiFile, object tag, NodeTypes nodeType, TreeNodeImageIndex imageIndex, string labelOrResourceId, bool isResourceId)
			: base(cuiFile, tag, nodeType, imageIndex, labelOrResourceId, isResourceId)
		{
		}

		#region CUITreeNode overrides
		/// <summary>
		/// Leaves effect untouched when the list is null, empty or holds only ordinary entries. A
		/// single dashboard or ribbon entry forces None for the whole drag.
		/// </summary>
		internal override void OnCommandListDragOver(CommandList cmdList, ref System.Windows.Forms.DragDropEffects effect)
		{
			if (cmdList != null && cmdList.Count > 0)
			{
				// non-cloneable check
				foreach (CommandListEntry cle in cmdList)
				{
					if (cle.IsDashboardControl || cle.IsRibbonControl)
					{
						effect = System.Windows.Forms.DragDropEffects.None;
						return;
					}
				}
			}	
		}
		// Ribbon and dashboard commands cannot be pasted here.
		internal override bool IsPasteAllowed()
		{
			// if MainForm.mainTab.mCopiedItems contain element of Dashboard or Ribbon, don't allow paste 
			foreach(object copiedElem in MainForm.mainTab.mCopiedItems)
			{
				// Copied items that are not command list entries are skipped here and left to the
				// base check.
				if(copiedElem != null && copiedElem is CommandListEntry)
				{
					CommandListEntry cle = copiedElem as CommandListEntry;
					if(cle.IsDashboardControl || cle.IsRibbonControl)
						return false;
				}
			}
			return base.IsPasteAllowed();
		}
		#endregion
	}
}
