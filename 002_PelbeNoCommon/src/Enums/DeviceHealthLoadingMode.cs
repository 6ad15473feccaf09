using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Zero is AliveAtStart, so a default value loads devices alive.
    /// </summary>
    public enum DeviceHealthLoadingMode
    {
        [Display(Name = nameof(DisplayResources.AliveAtStart), ResourceType = typeof(DisplayResources))]
        AliveAtStart = 0,

        /// <summary>
        /// The numeric value may be stored, so keep it fixed.
        /// </summary>
        [Display(Name = nameof(DisplayResources.DeadAtStart), ResourceType = typeof(DisplayResources))]
        DeadAtStart = 1,

        // Members the other parts use; numbers after those already given.
        Dead = DeadAtStart,
        Player = 3,
    }
}
