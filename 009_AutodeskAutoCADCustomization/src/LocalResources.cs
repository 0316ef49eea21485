using System.Resources;

namespace Autodesk.AutoCAD.Customization
{
	internal class LocalResources
	{
		//The following static variables are used in the static method GetString
		static ResourceManager rm_;

		/// <summary>
		/// Unlike the global lookups, this uses the current UI culture.
		/// </summary>
		public static string GetString(string name)
		{	
			if (rm_ == null)
			{
				rm_ = new ResourceManager(typeof(LocalResources) ); 
			}
			
			return rm_.GetString(name);		
		}
	}
}
