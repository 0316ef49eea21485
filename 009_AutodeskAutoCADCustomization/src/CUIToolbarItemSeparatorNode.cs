using System.Windows.Forms;


namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Summary description for CUIToolbarItemSeparatorNode.
	/// </summary>
	class CUIToolbarItemSeparatorNode : CUIToolbarItemNode
	{
		/// <summary>
		/// default constructor
		/// </summary>
		public CUIToolbarItemSeparatorNode(ToolbarButton tb, CustomizationSection cuiFile)
			: base(cuiFile, tb, NodeTypes.ToolBarItemSeparator, TreeNodeImageIndex.Command, "--", false)
		{

		}
	}
}
