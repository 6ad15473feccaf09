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
        Halloween
    }
}
