/*
 * Groups game modes into categories, each tagged with a Display attribute whose Name is a
 * DisplayResources key, so the label shown comes from that resource class rather than from the
 * member name.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum GameModeCategory
    {
        /// <summary>
        /// Both tactical members resolve to the same Tactical label, so the custom and game-mode
        /// variants look identical when displayed.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Tactical), ResourceType = typeof(DisplayResources))]
        TacticalCustom,
        [Display(Name = nameof(DisplayResources.Tactical), ResourceType = typeof(DisplayResources))]
        TacticalGameMode,
        /// <summary>
        /// HighVolume is labelled with the Apocalypse resource, not a key of its own name.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Apocalypse), ResourceType = typeof(DisplayResources))]
        HighVolume,
        /// <summary>
        /// DraveZo custom and DraveZo game mode both show as DraveZo.
        /// </summary>
        [Display(Name = nameof(DisplayResources.DraveZo), ResourceType = typeof(DisplayResources))]
        DraveZoCustom,
        [Display(Name = nameof(DisplayResources.DraveZo), ResourceType = typeof(DisplayResources))]
        DraveZoGameMode,
        [Display(Name = nameof(DisplayResources.Targets), ResourceType = typeof(DisplayResources))]
        Targets,
        [Display(Name = nameof(DisplayResources.ShootingGallery), ResourceType = typeof(DisplayResources))]
        ShootingGallery
    }
}
