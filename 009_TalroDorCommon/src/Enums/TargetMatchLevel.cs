/*
 * Difficulty levels of a target match, numbered 1 to 5. No member has 0, so a default-initialised
 * value matches no level.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum TargetMatchLevel
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Level1))]
        Level1 = 1,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Level2))]
        Level2 = 2,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Level3))]
        Level3 = 3,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Level4))]
        Level4 = 4,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Level5))]
        Level5 = 5,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Easy = Level1,
        /// <summary>
        /// Easy through Extreme reuse the five level values, with Easy as 1 and Extreme as 5.
        /// ITargetMatch.Level holds one of them.
        /// </summary>
        Medium = Level2,
        Hard = Level3,
        Insane = Level4,
        Extreme = Level5
    }
}
