using System.ComponentModel.DataAnnotations;

namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Selects the themed game mode; the names are resource keys.
    /// </summary>
    public enum GameModeConfiguration
    {
        [Display(Name = "Normal", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Standard,

        [Display(Name = "Halloween", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Halloween,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        [Display(Name = "Disabled", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Disabled = 2,
        Mixed = 3,
        TwoBlue = 4
    }
}
