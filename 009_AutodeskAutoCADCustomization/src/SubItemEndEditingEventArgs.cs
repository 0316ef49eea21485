using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
	public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);

	/// <summary>A sub-item of a ListViewEx row.</summary>
	public class SubItemEventArgs : System.EventArgs
	{
		public SubItemEventArgs(ListViewItem item, int subItem)
		{
			Item = item;
			SubItem = subItem;
		}

		public ListViewItem Item { get; }
		public int SubItem { get; }
	}

	/// <summary>The end of an in-place edit: the text typed, and whether the edit is dropped (Escape, or a handler's
	/// refusal).</summary>
	public class SubItemEndEditingEventArgs : SubItemEventArgs
	{
		public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string displayText, bool cancel) : base(item, subItem)
		{
			DisplayText = displayText;
			Cancel = cancel;
		}

		public string DisplayText { get; set; }
		public bool Cancel { get; set; }
	}
}
