namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Structure contains various info about the Autocad Customization project
    /// </summary>
    public struct ProjectInfo
    {
        /// <summary>
        /// Gets or sets the project source type
        /// </summary>
        public ProjectSourceType Source { get; set; }

        /// <summary>
        /// Gets or sets whether the project is in the ACC cache.
        /// </summary>
        public bool IsACCFile { get; set; }

        /// <summary>
        /// Gets or sets whether Project is ACC writable
        /// </summary>
        public bool IsACCWritable { get; set; }

        /// <summary>
        /// Gets or sets Customization project name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Structure constructor
        /// </summary>
        /// <param name="source">CUI/CUIX project type</param>
        /// <param name="isACCFile">Is the project in the ACC Cache</param>
        /// <param name="isACCWritable">Is the ACC marked as writable</param>
        /// <param name="name">Customization project name</param>
        public ProjectInfo(ProjectSourceType source = ProjectSourceType.Undetermined, bool isACCFile = false, bool isACCWritable = false, string name = "")
        {
            // Every parameter has a default, so new ProjectInfo() also sets Name to empty, whereas
            // default(ProjectInfo) leaves Name null.
            Source = source;
            IsACCFile = isACCFile;
            IsACCWritable = isACCWritable;
            // A null name is stored as an empty string, so Name is never null after this
            // constructor runs.
            Name = name ?? string.Empty;
        }
    }
}
