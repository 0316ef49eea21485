/*
 * An exception type with only the three standard constructors, each forwarding to
 * System.Exception.
 */
using System;

namespace Autodesk.AutoCAD.WebServices.CloudRender
{
    public class UploadException : System.Exception
    {
        public UploadException() { }

        public UploadException(string errMsg) : base(errMsg) { }

        /// <summary>
        /// Keeps the underlying exception available as InnerException.
        /// </summary>
        public UploadException(string errMsg, System.Exception innerException) : base(errMsg, innerException) { }
    }
}
