/*
 * An exception raised for an invalid date, with an optional inner exception that keeps the
 * underlying cause.
 */
using System;

namespace PelbeNo.Common.Exceptions
{
    public class InvalidDateException : Exception
    {
        public InvalidDateException(string message) : base(message)
        {

        }
        public InvalidDateException(string message, Exception exception) : base(message, exception)
        {

        }
    }
}
