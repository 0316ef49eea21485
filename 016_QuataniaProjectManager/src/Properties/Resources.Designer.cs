namespace Quatania.ProjectManager.Properties
{
    /// <summary>
    /// The lock icons of the property palette headers.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Quatania.ProjectManager.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon lockClose
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("lockClose"); }
        }

        internal static global::System.Drawing.Icon lockOpen
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("lockOpen"); }
        }
    }
}
