using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	// Button control action definitions
	public enum ButtonControlAction
	{
		/// <summary>
		/// Actions carried by ButtonControlEventArgs to ButtonControlEventHandler listeners.
		/// </summary>
		IconSelected,
		EditButton,
		ExportButton
	}

	public delegate void ButtonControlEventHandler(object sender, ButtonControlEventArgs bcea);
}
