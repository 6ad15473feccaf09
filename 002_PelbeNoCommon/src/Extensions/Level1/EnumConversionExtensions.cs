using System;

namespace PelbeNo.Common.Extensions.Level1
{
    public static class EnumConversionExtensions
    {
        /// <summary>
        /// The enum's number as another numeric type; throws OverflowException where it does not fit.
        /// </summary>
        public static T As<T>(this Enum value) where T : struct
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
