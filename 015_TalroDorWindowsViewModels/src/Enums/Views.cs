/*
 * Display layouts, each labelled from a DisplayResources key.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum Views {
        [Display(Name = "Tiles", ResourceType = typeof(DisplayResources))] Tiles,

        [Display(Name = "Leaderboard", ResourceType = typeof(DisplayResources))] Leaderboard,
        /// <summary>
        /// PictureView is labelled with the Detailed key, not its own name.
        /// </summary>
        [Display(Name = "Detailed", ResourceType = typeof(DisplayResources))] PictureView
    }
}
