using System;
using System.Net;

namespace IMOpenAPI
{
    /// <summary>
    /// Base RestException class that accepts the HttpResponse as an input.
    /// </summary>
    public class RestException : Exception
    {
        /// <summary>
        /// The raw body of the failed reply, as read by ThrowOnRequestError.
        /// </summary>
        public string Content {get; set;}
        public HttpStatusCode StatusCode {get; set;}
    }
}
