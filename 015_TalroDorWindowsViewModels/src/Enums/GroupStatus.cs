/*
 * Each non-idle value names its DisplayResources label key through a Display attribute.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    /// <summary>
    ///     This helps us track overall state of any sync operation on the UI
    /// </summary>
    public enum GroupStatus {
        /// <summary>
        /// Idle, value 0, is the default and has no Display attribute.
        /// </summary>
        Idle,

        [Display(Name = "Initializing", ResourceType = typeof(DisplayResources))]
        Initializing,

        /// <summary>
        /// ReadyToCreateTasks and CreatingTasks share the PreparingSynchronize label, so a label
        /// shown from it cannot tell them apart.
        /// </summary>
        [Display(Name = "PreparingSynchronize", ResourceType = typeof(DisplayResources))]
        ReadyToCreateTasks,

        [Display(Name = "PreparingSynchronize", ResourceType = typeof(DisplayResources))]
        CreatingTasks,

        [Display(Name = "SynchronizingWithCloud", ResourceType = typeof(DisplayResources))]
        Synchronizing,

        /// <summary>
        /// Both database states share one label key, LoadingFromDatabase.
        /// </summary>
        [Display(Name = "LoadingFromDatabase", ResourceType = typeof(DisplayResources))]
        ReadyToLoadFromDatabase,

        [Display(Name = "LoadingFromDatabase", ResourceType = typeof(DisplayResources))]
        LoadingFromDatabase,
    }
}
