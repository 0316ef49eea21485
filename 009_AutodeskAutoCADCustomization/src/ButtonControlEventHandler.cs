/*
 * Delegate type for handlers given a sender and a ButtonControlEventArgs.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public delegate void ButtonControlEventHandler(object sender, ButtonControlEventArgs bcea);
}
