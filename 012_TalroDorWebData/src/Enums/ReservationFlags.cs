using System;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Flags that indicate available or required fields on reservation pages.
    /// </summary>
    [Flags]
    public enum ReservationFlags
    {
        None = 0,
        EmailRequired = 1,
        PhoneRequired = 2,
        HideZeroPricing = 4,
        KioskNoSwipeDefault = 8,
        KioskNoSwipeShowSwipeMessage = 16,
        /// <summary>
        /// The default for a new location is 11 (1+2+8), which requires email and phone and sets
        /// KioskNoSwipeDefault but leaves pricing shown.
        /// </summary>
        DefaultNewLocation = EmailRequired | PhoneRequired | KioskNoSwipeDefault,
        /// <summary>
        /// All is 31, and must be updated whenever a flag is added.
        /// </summary>
        All = EmailRequired | PhoneRequired | HideZeroPricing | KioskNoSwipeDefault | KioskNoSwipeShowSwipeMessage
    }
}
