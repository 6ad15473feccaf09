/*
 * Per-device match states with explicit values 0 to 5, each labelled by the DisplayResources key
 * of the same name.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum MatchDeviceStatus {
        /// <summary>
        /// Initializing, 0, is the value a new status field holds before anything is set.
        /// </summary>
        [Display(Name = "Initializing", ResourceType = typeof(DisplayResources))] Initializing = 0,

        [Display(Name = "Offline", ResourceType = typeof(DisplayResources))] Offline = 1,

        [Display(Name = "Ready", ResourceType = typeof(DisplayResources))] Ready = 2,

        [Display(Name = "InGame", ResourceType = typeof(DisplayResources))] InGame = 3,

        [Display(Name = "Complete", ResourceType = typeof(DisplayResources))] Complete = 4,

        /// <summary>
        /// Error is the highest value, 5.
        /// </summary>
        [Display(Name = "Error", ResourceType = typeof(DisplayResources))] Error = 5
    }
}
