/*
 * Winning rules a game can use, stored as a byte, each labelled through a Display attribute whose
 * Name is the matching DisplayResources key.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    /// <summary>
    /// The byte underlying type keeps each value within 0 to 255; Manual through LastManStanding
    /// take implicit values 0 to 6.
    /// </summary>
    public enum WinningMode : byte
    {
        /// <summary>
        /// Manual is 0, so default(WinningMode) and any unassigned field of this type read as
        /// Manual.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Manual), ResourceType = typeof(DisplayResources))]
        Manual,
        [Display(Name = nameof(DisplayResources.TeamDeathmatch), ResourceType = typeof(DisplayResources))]
        TeamDeathmatch,
        [Display(Name = nameof(DisplayResources.HellsBells), ResourceType = typeof(DisplayResources))]
        HellsBells,
        [Display(Name = nameof(DisplayResources.DominationBox), ResourceType = typeof(DisplayResources))]
        DominationBox,
        [Display(Name = nameof(DisplayResources.Tickets), ResourceType = typeof(DisplayResources))]
        Tickets,
        [Display(Name = nameof(DisplayResources.LastTeamStanding), ResourceType = typeof(DisplayResources))]
        LastTeamStanding,
        [Display(Name = nameof(DisplayResources.LastManStanding), ResourceType = typeof(DisplayResources))]
        LastManStanding,
        /// <summary>
        /// Juggernaut is pinned to 8, leaving 7 without a member; later members count on from it,
        /// so JudgeDredd is 9 and ShootingGallery ends at 20. Casting 7 to WinningMode still
        /// compiles but matches no named member.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Juggernaut), ResourceType = typeof(DisplayResources))]
        Juggernaut = 8,
        [Display(Name = nameof(DisplayResources.JudgeDredd), ResourceType = typeof(DisplayResources))]
        JudgeDredd,
        [Display(Name = nameof(DisplayResources.BlackhawkDown), ResourceType = typeof(DisplayResources))]
        BlackhawkDown,
        [Display(Name = nameof(DisplayResources.Borg), ResourceType = typeof(DisplayResources))]
        Borg,
        [Display(Name = nameof(DisplayResources.Alamo), ResourceType = typeof(DisplayResources))]
        Alamo,
        [Display(Name = nameof(DisplayResources.Sniper), ResourceType = typeof(DisplayResources))]
        Sniper,
        [Display(Name = nameof(DisplayResources.WhackAMole), ResourceType = typeof(DisplayResources))]
        WhackAMole,
        [Display(Name = nameof(DisplayResources.ReconRun), ResourceType = typeof(DisplayResources))]
        ReconRun,
        [Display(Name = nameof(DisplayResources.BigBoss), ResourceType = typeof(DisplayResources))]
        BigBoss,
        [Display(Name = nameof(DisplayResources.Infected), ResourceType = typeof(DisplayResources))]
        Infected,
        [Display(Name = nameof(DisplayResources.JailBreak), ResourceType = typeof(DisplayResources))]
        JailBreak,
        [Display(Name = nameof(DisplayResources.Terminator), ResourceType = typeof(DisplayResources))]
        Terminator,
        /// <summary>
        /// Uses the same ShootingGallery resource key as GameModeCategory.ShootingGallery, so both
        /// show the same text.
        /// </summary>
        [Display(Name = nameof(DisplayResources.ShootingGallery), ResourceType = typeof(DisplayResources))]
        ShootingGallery
    }
}
