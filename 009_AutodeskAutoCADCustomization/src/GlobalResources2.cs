using System.Resources;
using System.Globalization;

namespace Autodesk.AutoCAD.Customization
{
	internal class GlobalResources2
	{
		//The following static variables are used in the static method GetObject
		static ResourceManager rm_;

		/// <summary>
		/// Fallback resource lookup with the invariant culture. Returns null when the name is
		/// missing.
		/// </summary>
		public static object GetObject(string name)
		{
			if (rm_ == null)
			{
				rm_ = new ResourceManager(typeof(GlobalResources2) ); 
			}

			object result = rm_.GetObject(name, CultureInfo.InvariantCulture);

			return result;		
		}
	}
}
