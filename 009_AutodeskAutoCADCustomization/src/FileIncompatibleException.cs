namespace Autodesk.AutoCAD.Customization  
{
    /// <summary>
    /// Wrapper of FileIncompatibleException.
    /// </summary>
    public class FileIncompatibleException : System.IO.IOException
    {
        /// <summary>
        /// CCWrap.FileIncompatibleException Constructor.
        /// </summary>
        /// <returns>a CCWrap.FileIncompatibleException Object.</returns>
        public FileIncompatibleException(){}
    }
}
