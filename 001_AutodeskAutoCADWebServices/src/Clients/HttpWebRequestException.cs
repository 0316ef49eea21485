using System;

namespace Autodesk.AutoCAD.WebServices.Clients
{
    using System.Runtime.Serialization;
    using System.Net;

    /// <summary>
    /// The exception that is thrown when a WebRequest that was made by HttpWebRequestClient fails.
    /// </summary>
    [Serializable]
    public class HttpWebRequestException : Exception
    {
        /// <summary>
        /// The response that was returned by the request.
        /// </summary>
        public HttpWebResponse Response { get; private set; }

        /// <summary>
        /// Initializes a new instance of the HttpWebRequestException class.
        /// </summary>
        public HttpWebRequestException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the HttpWebRequestException class.
        /// </summary>
        /// <param name="response">The response that was returned by the request.</param>
        public HttpWebRequestException(HttpWebResponse response)
        {
            // The response is stored as given, and a null is accepted. This is the only place
            // Response is set, so it stays null after the parameterless or serialization
            // constructor. The base message is the default one and carries nothing from the
            // response.
            this.Response = response;
        }

        /// <summary>
        /// Initializes a new instance of the HttpWebRequestException class with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected HttpWebRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
