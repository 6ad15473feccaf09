/*
 * The general exception type for this library, carrying a message and optionally the inner
 * exception that caused it.
 */
using System;

namespace PelbeNo.Common.Exceptions
{
    public class PelbeNoException : Exception
    {
        public PelbeNoException(string message) : base(message)
        {

        }
        public PelbeNoException(string message, Exception exception) : base(message, exception)
        {

        }
    }
}
