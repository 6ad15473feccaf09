using System.ComponentModel.DataAnnotations;

namespace TalroDor.Common.Enums
{
    /// <summary>
    ///     This class must stay sorted the way its sorted. Do Not Alter Without Consent
    /// </summary>
    public enum LicenseFeatureGrouping
    {
        /// <summary>
        /// Pro shows the Professional resource text, so its label differs from its member name.
        /// </summary>
        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "Professional")]
        Pro = 1,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "Tactical")]
        Tactical = 2,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "Apocalypse")]
        Apocalypse = 3,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name =
            "CompleteSoftware")]
        CompleteSoftware = 4,

        /// <summary>
        /// These values may be matched against license data, so do not renumber them.
        /// </summary>
        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "API")]
        API = 5,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name =
            "TheatreOfOperations")]
        TheatreOfOperations = 6,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "Marketing")]
        Marketing = 7,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "TrainingModule")]
        TrainingModule = 8,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        Management = 9,
        StandardLicense = 10,
        LegacyStandardLicense = 11,
        LegacyLicense = 12
    }
}
