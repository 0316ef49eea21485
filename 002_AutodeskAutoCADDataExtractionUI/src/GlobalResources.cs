/*
 * Loads culture-neutral resources such as icons, creating its ResourceManager on first use.
 */
using System.Resources;
using System.Globalization;


namespace Autodesk.AutoCAD.DataExtractionUI
{
    class GlobalResources
    {
        public static object GetObject(string name)
        {
            if(rm_ == null)
            {
                rm_ = new ResourceManager(typeof(GlobalResources));
            }
            // The invariant culture makes the same resource load whatever the UI language is.
            return rm_.GetObject(name, CultureInfo.InvariantCulture);
        }
        private static ResourceManager rm_;
    }
}
