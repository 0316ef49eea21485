/*
 * Declares a four-value enumeration of permitted drop positions, including Stop.
 */
namespace Autodesk.AutoCAD.Customization
{
	public enum AllowedDropType
	{
		Sibling, 
		Child,
		Both,
		Stop
	}
}
