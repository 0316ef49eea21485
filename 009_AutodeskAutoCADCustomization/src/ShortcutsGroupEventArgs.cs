/*
 * Declares the actions a shortcuts group can report and the delegate whose handlers receive
 * ShortcutsGroupEventArgs.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	// ShortcutsGroup actions
	public enum ShortcutsGroupAction
	{
		Select,
		Print,
		Update,
		Delete,
		New
	}

	public delegate void ShortcutsGroupEventHandler(object sender, ShortcutsGroupEventArgs ea);
}
