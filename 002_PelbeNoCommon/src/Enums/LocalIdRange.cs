namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies primary local id ranges.
    /// </summary>
    public enum LocalIdRange
    {
        /// <summary>
        /// Specifies group 1.
        /// </summary>
        [Display(Name = nameof(DisplayResources.LocalIdRange1), ResourceType = typeof(DisplayResources))]
        Group1 = 1,

        /// <summary>
        /// Specifies group 2.
        /// </summary>
        [Display(Name = nameof(DisplayResources.LocalIdRange2), ResourceType = typeof(DisplayResources))]
        Group2 = 2,

        /// <summary>
        /// Specifies group 3.
        /// </summary>
        [Display(Name = nameof(DisplayResources.LocalIdRange3), ResourceType = typeof(DisplayResources))]
        Group3 = 3,

        /// <summary>
        /// Specifies group 4.
        /// </summary>
        [Display(Name = nameof(DisplayResources.LocalIdRange4), ResourceType = typeof(DisplayResources))]
        Group4 = 4,

        // Members the other parts use; numbers after those already given.
        FiveHundred = 5,
        OneThousandFiveHundred = 6,
        Thousand = 7,
    }
}
