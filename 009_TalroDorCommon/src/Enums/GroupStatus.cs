/*
 * Stages a group passes through while preparing tasks, synchronizing with the cloud and loading
 * from the database. Pairs of adjacent stages share one DisplayResources label.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum GroupStatus
    {
        Idle,

        [Display(Name = nameof(DisplayResources.Initializing), ResourceType = typeof(DisplayResources))]
        Initializing,

        /// <summary>
        /// ReadyToCreateTasks and CreatingTasks both show PreparingSynchronize, so a displayed
        /// label cannot tell them apart.
        /// </summary>
        [Display(Name = nameof(DisplayResources.PreparingSynchronize), ResourceType = typeof(DisplayResources))]
        ReadyToCreateTasks,

        [Display(Name = nameof(DisplayResources.PreparingSynchronize), ResourceType = typeof(DisplayResources))]
        CreatingTasks,

        [Display(Name = nameof(DisplayResources.SynchronizingWithCloud), ResourceType = typeof(DisplayResources))]
        Synchronizing,

        /// <summary>
        /// ReadyToLoadFromDatabase and LoadingFromDatabase both show LoadingFromDatabase.
        /// </summary>
        [Display(Name = nameof(DisplayResources.LoadingFromDatabase), ResourceType = typeof(DisplayResources))]
        ReadyToLoadFromDatabase,

        [Display(Name = nameof(DisplayResources.LoadingFromDatabase), ResourceType = typeof(DisplayResources))]
        LoadingFromDatabase,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        Busy = 7,
        /// <summary>
        /// Busy, Sort and Saving (7 to 9) have no label.
        /// </summary>
        Sort = 8,
        Saving = 9,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Ready = Idle,
        /// <summary>
        /// Loading is 6, the same as LoadingFromDatabase, not ReadyToLoadFromDatabase (5).
        /// </summary>
        Loading = LoadingFromDatabase
    }
}
