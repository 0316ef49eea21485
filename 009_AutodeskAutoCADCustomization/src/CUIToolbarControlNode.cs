/*
 * Leaf tree node for a toolbar control whose Tag is a ToolbarControl. Its label is a localized
 * string chosen by the control type, and deleting it removes the control from the owning toolbar's
 * items.
 */
using System;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIToolbarControlNode.
	/// </summary>
	class CUIToolbarControlNode : CUIToolbarItemNode
	{
		/// <summary>
		/// default constructor
		/// </summary>
		public CUIToolbarControlNode(ToolbarControl tc, CustomizationSection cuiFile) : 
			base(cuiFile, tc, NodeTypes.ToolBarControlItem, TreeNodeImageIndex.Command, null,false)
		{
			UpdateLabel();
		}
		/// <summary>
		/// Toolbar Control
		/// </summary>
		internal ToolbarControl ToolbarControl
		{
			get { return Tag as ToolbarControl;}
		}

		/// <summary>
		/// update tree node label
		/// </summary>
		internal override void UpdateLabel()
		{
			// The resource key is PROP_Value_ followed by the ControlType enum name.
			Text = LocalResources.GetString("PROP_Value_"+ToolbarControl.ControlType.ToString());
		}
		#region CUITreeNode overrides
		/// <summary>
		/// The owning toolbar is the parent's Tag, or the toolbar behind a flyout parent. Returns
		/// false when neither resolves, the tag is null, or the control is not among the items.
		/// </summary>
		protected override bool OnDeleteElement()
		{
			Toolbar parentToolbar = this.Parent.Tag as Toolbar;
			
			CUIToolbarFlyoutNode pFlyout = this.Parent as CUIToolbarFlyoutNode;
			if (pFlyout != null)
				parentToolbar = pFlyout.Toolbar;		

			if (parentToolbar != null && this.Tag != null)
			{
				if (parentToolbar.ToolbarItems.Contains(ToolbarControl))
				{
					parentToolbar.ToolbarItems.Remove(ToolbarControl);
					return true;
				}
				return false;
			}
			return false;
		}
		#endregion
	}
}
