/*
 * Declares a two-value property action enumeration and the delegate for handlers taking
 * PropertySpecEventArgs.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	// Property event action definitions
	public enum PropertyEventAction
	{
		PopulateWorkspace,
		ResetDefaults
	}

	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
