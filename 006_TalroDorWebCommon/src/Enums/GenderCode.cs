/*
 * Gender choices for display. Each member takes its label from DisplayResources through the
 * Display attribute's Name.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of gender code.
    /// </summary>
    public enum GenderCode {
        /// <summary>
        /// NotSpecified is the default value 0 and shows the generic Gender label, not a label of
        /// its own.
        /// </summary>
        [Display(Name = "Gender", ResourceType = typeof(DisplayResources))]
        NotSpecified,
        [Display(Name = "Male", ResourceType = typeof(DisplayResources))]
        Male,
        [Display(Name = "Female", ResourceType = typeof(DisplayResources))]
        Female
    }
}
