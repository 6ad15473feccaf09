/*
 * Small extension tests for a non-null reference and for a Guid equal to Guid.Empty.
 */
using System;

namespace PelbeNo.Common.Utility
{
    public static class NullableHelper
    {
        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        public static bool IsEmpty(this Guid value)
        {
            return value == Guid.Empty;
        }
    }
}
