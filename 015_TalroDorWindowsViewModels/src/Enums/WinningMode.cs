/*
 * Lists the winning rules a game mode or match can use. Each rule is stored as a byte with an
 * explicit number and tagged with a localized display name. IGameMode and IMatch both carry a
 * value of this type.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Windows.ViewModels.Enums
{
    /// <summary>
    /// The enum is backed by byte, so every value must stay within 0 to 255. Because each member's
    /// number is set explicitly, reordering members keeps their values. Renumbering a member
    /// changes the meaning of any value already held as a number.
    /// </summary>
    public enum WinningMode : byte
    {
        /// <summary>
        /// With ResourceType set, DataAnnotations treats Name as the name of a static string
        /// property on DisplayResources and reads the label from it. Each Name here must therefore
        /// match a property on that class, or the lookup fails when the label is requested.
        /// </summary>
        [Display(Name = "Manual", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Manual = 0,

        [Display(Name = "TeamDeathmatch", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        TeamDeathmatch = 1,

        [Display(Name = "HellsBells", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        HellsBells = 2,

        [Display(Name = "DominationBox", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        DominationBox = 3,

        [Display(Name = "Tickets", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Tickets = 4,

        [Display(Name = "LastTeamStanding", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        LastTeamStanding = 5,

        [Display(Name = "LastManStanding", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        LastManStanding = 6,

        /// <summary>
        /// No member uses the value 7; Juggernaut follows LastManStanding at 8. A raw byte of 7
        /// still casts to a WinningMode, but it has no name.
        /// </summary>
        [Display(Name = "Juggernaut", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Juggernaut = 8,

        [Display(Name = "JudgeDredd", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        JudgeDredd = 9,

        [Display(Name = "BlackhawkDown", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        BlackhawkDown = 10,

        [Display(Name = "Borg", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Borg = 11,

        [Display(Name = "Alamo", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Alamo = 12,

        [Display(Name = "Sniper", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Sniper = 13,

        [Display(Name = "WhackAMole", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        WhackAMole = 14,

        [Display(Name = "ReconRun", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        ReconRun = 15,

        [Display(Name = "BigBoss", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        BigBoss = 16,

        [Display(Name = "Infected", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Infected = 17,

        [Display(Name = "JailBreak", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        JailBreak = 18,

        [Display(Name = "Terminator", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Terminator = 19,
    }
}
