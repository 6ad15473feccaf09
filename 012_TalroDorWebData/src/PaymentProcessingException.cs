using System;

namespace TalroDor.Web.Data
{
    /// <summary>
    /// A payment that cannot be processed; TransactionResult carries it back to the caller.
    /// </summary>
    public class PaymentProcessingException : Exception
    {
        public PaymentProcessingException(string message) : base(message)
        {
        }
    }
}
