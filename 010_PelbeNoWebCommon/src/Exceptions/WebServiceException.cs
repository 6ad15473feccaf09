using System;

namespace PelbeNo.Web.Common.Exceptions
{
    /// <summary>
    /// A web service call that failed, with the HTTP status code the service answered.
    /// </summary>
    public class WebServiceException : Exception
    {
        public WebServiceException(int statusCode, string message, Exception innerException = null)
            : base(message, innerException)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }
}
