/*
 * Flattens an exception chain into text. ToStringDetailed lists every message from outer to inner,
 * and GetInnerMostExceptionMessage returns only the last one.
 */
using System;
using System.Text;

namespace PelbeNo.Common.Extensions
{
    public static class ExceptionExtensions
    {
        public static string ToStringDetailed(this Exception exception)
        {
            if (exception == null)
                return string.Empty;

            var results = new StringBuilder(exception.Message);

            Exception currentInnerException = exception.InnerException;
            int indent = 0;
            while (currentInnerException != null)
            {
                indent++;
                results.AppendLine();
                // Each level adds three spaces, capped at five levels. A chain of outer and inner
                // gives "outer", then a line "   -> inner".
                for (int i = 0; i < Math.Min(indent, 5); i++)
                    results.Append("   ");
                results.AppendFormat("-> {0}", currentInnerException.Message);
                currentInnerException = currentInnerException.InnerException;
            }

            return results.ToString();
        }

        public static string GetInnerMostExceptionMessage(this Exception exception)
        {
            // Recurses down InnerException; a null exception throws NullReferenceException.
            if (exception.InnerException == null)
                return exception.Message;

            return GetInnerMostExceptionMessage(exception.InnerException);
        }
    }
}
