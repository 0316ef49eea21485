using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Args for ImageSelector events
	/// </summary>
	public class ImageSelectorEventArgs : EventArgs
	{
		/// <summary>
		/// A row-major index into the image list and the parallel resource id list.
		/// </summary>
		public int SelectedItem;

		public ImageSelectorEventArgs(int selectedItem)
		{
			this.SelectedItem = selectedItem;
		}
	}
}
