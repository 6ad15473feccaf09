using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    /// <summary>
    /// How a match is set up.
    /// </summary>
    public enum MatchSetupMode
    {
        [Display(Name = nameof(DisplayResources.Unassigned), ResourceType = typeof(DisplayResources))]
        Unassigned,

        [Display(Name = nameof(DisplayResources.Offline), ResourceType = typeof(DisplayResources))]
        Offline,

        /// <summary>
        /// Online is labelled Ranked, so the code name and the label differ.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Ranked), ResourceType = typeof(DisplayResources))]
        Online,

        [Display(Name = nameof(DisplayResources.Unranked), ResourceType = typeof(DisplayResources))]
        Unranked,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        Scenario = 4,
        LiveLoad = 5,
        Training = 6,
        Mobile = 7,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Undefined = Unassigned,
        None = Unassigned,
        OfflineFreePlay = Offline,
        SessionRankedPlay = Online,
        Ranked = Online,
        SessionFreePlay = Unranked
    }
}
