using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of age restriction.
    /// </summary>
    public enum FacilityWaiverType {
        /// <summary>
        /// The facility only admit adult
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "AdultOnly")]
        AdultOnly,

        /// <summary>
        /// The facility only admit minor. 
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "MinorOnly")]
        MinorOnly,

        /// <summary>
        /// The facility admit both adult and minor.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "AdultAndMinor")]
        AdultAndMinor,
    }
}
