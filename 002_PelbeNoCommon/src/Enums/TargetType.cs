/*
 * Classifies targets; BadGuy (0) and GoodGuy (1) carry localized display names from
 * DisplayResources.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    public enum TargetType
    {
        [Display(
            Name = nameof(DisplayResources.Terrorist),
            ResourceType = typeof(DisplayResources)
        )]
        BadGuy,

        [Display(
            Name = nameof(DisplayResources.Hostage),
            ResourceType = typeof(DisplayResources)
        )]
        GoodGuy,

        // Members the other parts use; numbers after those already given.
        Bad = BadGuy,
        Good = GoodGuy,
        /// <summary>
        /// Negative aliases GoodGuy (1) and Positive aliases BadGuy (0), so each compares equal to
        /// that member.
        /// </summary>
        Negative = GoodGuy,
        Positive = BadGuy,
        /// <summary>
        /// Team, Solo and Pedestal take 2 to 4, after the two base values.
        /// </summary>
        Team = 2,
        Solo = 3,
        Pedestal = 4,
    }
}
