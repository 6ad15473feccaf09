/*
 * Bit flags for reservation settings: five single bits plus two named combinations, with All equal
 * to 31.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum ReservationFlags
    {
        None = 0,
        EmailRequired = 1 << 0,
        PhoneRequired = 1 << 1,
        HideZeroPricing = 1 << 2,
        KioskNoSwipeDefault = 1 << 3,
        KioskNoSwipeShowSwipeMessage = 1 << 4,
        /// <summary>
        /// Combines bits 1, 2 and 8 into 11, leaving HideZeroPricing and the swipe-message flag
        /// off.
        /// </summary>
        DefaultNewLocation = EmailRequired | PhoneRequired | KioskNoSwipeDefault,
        All = EmailRequired | PhoneRequired | HideZeroPricing | KioskNoSwipeDefault | KioskNoSwipeShowSwipeMessage
    }
}
