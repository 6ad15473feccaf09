namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the different led modes.
    /// </summary>
    public enum LedModeType
    {
        /// <summary>
        /// Specifies the default mode.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Traditional))]
        Traditional = 0,

        /// <summary>
        /// Specifies the stealth mode.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Stealth))]
        Stealth = 1,

        /// <summary>
        /// Specifies the tactical mode.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Tactical))]
        Tactical = 2,

        // Members the other parts use; numbers after those already given.
        None = 3,
        Off = 4,
    }
}
