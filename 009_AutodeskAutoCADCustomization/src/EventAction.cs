/*
 * Enumerates the editing and user-interaction actions an event can report.
 */
namespace Autodesk.AutoCAD.Customization
{
	// ---Event action definitions---
	public enum EventAction
		{
			Edit,
			Reset,
			New,
			Rename,
			Delete,
			Dropped,
			Selected,
			DoubleClick,
			Find,
			Replace
		}
}
