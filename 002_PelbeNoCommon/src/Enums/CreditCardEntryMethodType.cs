using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// These are the different entry methods for a credit card that our hardware
    /// is able to detect when the card is used with our devices.
    ///
    /// The value of the enum is what is written to the log entry when the card is used.
    /// </summary>
    public enum CreditCardEntryMethodType
    {
        /// <summary>
        /// Unknown has no Display attribute, so it has no localized name; the numeric value is what
        /// gets logged, so keep it stable.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Manual is zero, so a default or uninitialized value reads as Manual rather than Unknown.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Manual), ResourceType = typeof(DisplayResources))]
        Manual = 0,

        [Display(Name = nameof(DisplayResources.Swiped), ResourceType = typeof(DisplayResources))]
        Swiped = 1,

        [Display(Name = nameof(DisplayResources.Contactless), ResourceType = typeof(DisplayResources))]
        Contactless = 2,

        [Display(Name = nameof(DisplayResources.Scanner), ResourceType = typeof(DisplayResources))]
        Scanner = 3,

        [Display(Name = nameof(DisplayResources.Chip), ResourceType = typeof(DisplayResources))]
        Chip = 4,

        /// <summary>
        /// The chip-fallback value is kept apart from Swiped so the log records that the chip read
        /// failed first.
        /// </summary>
        [Display(Name = nameof(DisplayResources.ChipFallBackSwipe), ResourceType = typeof(DisplayResources))]
        ChipFallBackSwipe = 5
    }
}
