/*
 * Enumerates where a project comes from; Undetermined is first, so it is the default.
 */
namespace Autodesk.AutoCAD.Customization
{
	public enum ProjectSourceType {
		Undetermined,
		SharedProject,
		LocalProject,
		CurrentProfile
	}
}
