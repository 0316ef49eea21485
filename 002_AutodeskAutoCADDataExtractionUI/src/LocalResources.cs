/*
 * Loads localizable UI strings, creating its ResourceManager on first use and then reusing it.
 */
using System.Resources;


namespace Autodesk.AutoCAD.DataExtractionUI
{
    class LocalResources
    {
        public static string GetString(string name)
        {    
            if(rm_ == null)
            {
                rm_ = new ResourceManager(typeof(LocalResources));
            }
            // Uses the current UI culture for the lookup.
            return rm_.GetString(name);
        }
        private static ResourceManager rm_;
    }
}
