using System.ComponentModel.DataAnnotations;

namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Selects the themed game mode; the names are resource keys.
    /// </summary>
    public enum GameModeConfiguration
    {
        [Display(Name = "Normal", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Normal,

        [Display(Name = "Halloween", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Halloween,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        Disabled = 2,
        Mixed = 3,
        TwoBlue = 4,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Standard = Normal
    }
}
