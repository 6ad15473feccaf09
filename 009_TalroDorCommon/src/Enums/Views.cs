/*
 * Three view layouts with fixed values 0 to 2, each labelled through DisplayResources.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum Views
    {
        [Display(Name = nameof(DisplayResources.Tiles), ResourceType = typeof(DisplayResources))] Tiles = 0,

        [Display(Name = nameof(DisplayResources.Leaderboard), ResourceType = typeof(DisplayResources))] Leaderboard = 1,

        /// <summary>
        /// PictureView shows the Detailed label.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Detailed), ResourceType = typeof(DisplayResources))] PictureView = 2,
    }
}
