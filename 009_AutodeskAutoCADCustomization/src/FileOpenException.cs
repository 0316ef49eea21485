namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Wrapper of FileOpenException.
    /// </summary>
    /// <returns>an CCWrap.FileOpenException.</returns>
    public class FileOpenException : System.IO.IOException
    {
        /// <summary>
        /// FileOpenException Constructor.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public FileOpenException(string message, System.Exception inner) : base(message, inner){}
    }
}
