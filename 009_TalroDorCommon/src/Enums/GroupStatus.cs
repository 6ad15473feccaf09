using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Stages of loading and syncing a group.
    /// </summary>
    public enum GroupStatus
    {
        /// <summary>
        /// Idle has no Display attribute, so it has no localized name.
        /// </summary>
        Idle,

        [Display(Name = nameof(DisplayResources.Initializing), ResourceType = typeof(DisplayResources))]
        Initializing,

        /// <summary>
        /// Two pairs of states share one label, so users cannot tell those paired steps apart on
        /// screen.
        /// </summary>
        [Display(Name = nameof(DisplayResources.PreparingSynchronize), ResourceType = typeof(DisplayResources))]
        ReadyToCreateTasks,

        [Display(Name = nameof(DisplayResources.PreparingSynchronize), ResourceType = typeof(DisplayResources))]
        CreatingTasks,

        [Display(Name = nameof(DisplayResources.SynchronizingWithCloud), ResourceType = typeof(DisplayResources))]
        Synchronizing,

        [Display(Name = nameof(DisplayResources.LoadingFromDatabase), ResourceType = typeof(DisplayResources))]
        ReadyToLoadFromDatabase,

        [Display(Name = nameof(DisplayResources.LoadingFromDatabase), ResourceType = typeof(DisplayResources))]
        LoadingFromDatabase
    }
}
