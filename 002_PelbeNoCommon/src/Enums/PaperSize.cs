namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the different paper sizes used for generating a PDF.
    /// </summary>
    public enum PaperSize
    {
        /// <summary>
        /// Specifies that the paper size will be US Letter.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Letter))]
        Letter = 0,

        /// <summary>
        /// Specifies that the paper size will be A4.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.A4))]
        A4 = 1,

        /// <summary>
        /// Specifies that the paper size will be A5.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.A5))]
        A5 = 2,

        // Members the other parts use; numbers after those already given.
        Custom2 = 3,
        EightHalfByEleven = 4,
    }
}
