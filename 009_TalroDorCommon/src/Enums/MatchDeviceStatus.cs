/*
 * Per-device status in a match, each state labelled by the DisplayResources key named after it.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum MatchDeviceStatus
    {
        [Display(Name = nameof(DisplayResources.Initializing), ResourceType = typeof(DisplayResources))]
        Initializing,

        [Display(Name = nameof(DisplayResources.Offline), ResourceType = typeof(DisplayResources))]
        Offline,

        [Display(Name = nameof(DisplayResources.Ready), ResourceType = typeof(DisplayResources))]
        Ready,

        [Display(Name = nameof(DisplayResources.InGame), ResourceType = typeof(DisplayResources))]
        InGame,

        [Display(Name = nameof(DisplayResources.Complete), ResourceType = typeof(DisplayResources))]
        Complete,

        [Display(Name = nameof(DisplayResources.Error), ResourceType = typeof(DisplayResources))]
        Error,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Unknown = Initializing,
        /// <summary>
        /// OK, Playing and Stopped share values 2, 3 and 4 with Ready, InGame and Complete. Unknown
        /// shares 0 with Initializing, so a default-initialised status is Initializing.
        /// </summary>
        OK = Ready,
        Playing = InGame,
        Stopped = Complete
    }
}
