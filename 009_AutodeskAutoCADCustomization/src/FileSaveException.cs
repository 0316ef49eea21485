namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Wrapper of FileSaveException.
    /// </summary>
    ///
    public class FileSaveException : System.IO.IOException
    {
        ///<summary>FileSaveException Constructor.</summary>
        ///<returns>a CCWrap.FileSaveException Object.</returns>
        public FileSaveException(string message, System.Exception inner) : base(message, inner){}
    }
}
