using System;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Represents the DayOfWeek enumeration that can be stored as a flag combination
    /// </summary>
    [Flags]
    public enum DayOfWeekFlag
    {
        /// <summary>
        /// Each day is its own bit, so days combine with bitwise OR; None means no day is selected.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Sunday takes the lowest bit, matching DayOfWeek where Sunday is zero, so the flag is 1
        /// shifted left by the DayOfWeek value.
        /// </summary>
        Sunday = 0x1,
        Monday = 0x2,
        Tuesday = 0x4,
        Wednesday = 0x8,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40,
        /// <summary>
        /// EveryDay is all seven bits, 0x7F or 127.
        /// </summary>
        EveryDay = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday,
    }
}
