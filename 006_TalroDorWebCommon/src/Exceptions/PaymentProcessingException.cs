using System;

namespace TalroDor.Web.Common.Exceptions
{
    /// <summary>
    /// Raised when a payment cannot be processed; the message gives the reason.
    /// </summary>
    public class PaymentProcessingException : Exception
    {
        public PaymentProcessingException(string message) : base(message)
        {

        }
    }
}
