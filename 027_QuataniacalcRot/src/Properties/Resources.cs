// Typed access to Resources.resx (the designer class the part lacks): the chart buttons' images.
namespace Quatania.calcRot.Properties
{
	internal static class Resources
	{
		/// <summary>
		/// One shared manager, created when the class is first used; its base name must match the
		/// embedded resources' name, or every lookup fails with a missing-resource exception.
		/// </summary>
		static readonly System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Quatania.calcRot.Properties.Resources", typeof(Resources).Assembly);
		/// <summary>
		/// Each read looks the key up again; a missing key yields null, and a non-image entry
		/// throws on the cast.
		/// </summary>
		internal static System.Drawing.Bitmap zoomext { get { return (System.Drawing.Bitmap)rm.GetObject("zoomext"); } }
		internal static System.Drawing.Bitmap Labels_Image { get { return (System.Drawing.Bitmap)rm.GetObject("Labels_Image"); } }
		internal static System.Drawing.Bitmap zoommeno { get { return (System.Drawing.Bitmap)rm.GetObject("zoommeno"); } }
		internal static System.Drawing.Bitmap zoompiu { get { return (System.Drawing.Bitmap)rm.GetObject("zoompiu"); } }
	}
}
