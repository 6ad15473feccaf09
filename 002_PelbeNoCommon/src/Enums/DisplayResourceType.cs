using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// The different types of display resource types that can be used for all resources
    /// </summary>
    public enum DisplayResourceType
    {
        /// <summary>
        /// Standard is zero, so a default value gives the standard resources.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Standard), ResourceType = typeof(DisplayResources))]
        Standard = 0,

        [Display(Name = nameof(DisplayResources.Family), ResourceType = typeof(DisplayResources))]
        Family = 1,

        /// <summary>
        /// Order set to -1 puts Alien ahead of the others in lists sorted by Display order.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Alien), ResourceType = typeof(DisplayResources), Order = -1)]
        Alien = 2,

        // Members the other parts use; numbers after those already given.
        Game = 3,
        IJoeDisplayResource = 4,
    }
}
