/*
 * Defines the kinds of show events as an enum whose members each carry a Display attribute naming
 * a key in DisplayResources, so code that reads the attribute gets a localized label instead of
 * the member name. No member has an explicit value, so each one takes its position counted from
 * zero.
 */
namespace TalroDor.Web.Data.Models
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;



    /// <summary>
    /// Values run from CountdownStart = 0 to DeviceEntersGame = 34, 35 members in all. If the
    /// numbers are stored or sent anywhere, inserting or reordering a member shifts every member
    /// after it to a new number, so a new member belongs at the end.
    /// </summary>
    public enum ShowEventType
    {
        /// <summary>
        /// Display Name is a resource key, not literal text: DisplayAttribute looks up a property
        /// with this name on DisplayResources.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "CountdownStart")]
        CountdownStart,

        [Display(ResourceType = typeof(DisplayResources), Name = "CountdownEnd")]
        CountdownEnd,

        [Display(ResourceType = typeof(DisplayResources), Name = "MatchStart")]
        MatchStart,

        [Display(ResourceType = typeof(DisplayResources), Name = "MatchEnd")]
        MatchEnd,

        [Display(ResourceType = typeof(DisplayResources), Name = "WinnerChosen")]
        WinnerChosen,

        [Display(ResourceType = typeof(DisplayResources), Name = "TimeElapsed")]
        TimeElapsed,

        [Display(ResourceType = typeof(DisplayResources), Name = "TimeRemaining")]
        TimeRemaining,

        /// <summary>
        /// The member is FirstKill but its resource key is FirstElimination, so the label comes
        /// from that key. Renaming the member alone does not change the label.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "FirstElimination")]
        FirstKill,

        [Display(ResourceType = typeof(DisplayResources), Name = "Hit")]
        Hit,

        [Display(ResourceType = typeof(DisplayResources), Name = "Kill")]
        Kill,

        [Display(ResourceType = typeof(DisplayResources), Name = "BellHit")]
        BellHit,

        [Display(ResourceType = typeof(DisplayResources), Name = "DominationTakeover")]
        DominationTakeover,

        [Display(ResourceType = typeof(DisplayResources), Name = "JailbreakEscape")]
        JailbreakEscape,

        [Display(ResourceType = typeof(DisplayResources), Name = "ReconRunScore")]
        ReconRunScore,

        [Display(ResourceType = typeof(DisplayResources), Name = "TenTicketsRemaining")]
        TenTicketsRemaining,

        [Display(ResourceType = typeof(DisplayResources), Name = "TeamDominating")]
        TeamDominating,

        [Display(ResourceType = typeof(DisplayResources), Name = "BorgHealthRemaining")]
        BorgHealthRemaining,

        [Display(ResourceType = typeof(DisplayResources), Name = "DominationTubeTwoThirds")]
        DominationTubeTwoThirds,

        [Display(ResourceType = typeof(DisplayResources), Name = "ManualPlay")]
        ManualPlay,

        [Display(ResourceType = typeof(DisplayResources), Name = "TargetActivated")]
        TargetActivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "TargetCaptured")]
        TargetCaptured,

        [Display(ResourceType = typeof(DisplayResources), Name = "TargetDeactivated")]
        TargetDeactivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "DominationTubeActivated")]
        DominationTubeActivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "DominationTubeDeactivated")]
        DominationTubeDeactivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "RoundAdvanced")]
        RoundAdvanced,

        [Display(ResourceType = typeof(DisplayResources), Name = "JuggernautActivated")]
        JuggernautActivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "JuggernautHit")]
        JuggernautHit,

        [Display(ResourceType = typeof(DisplayResources), Name = "MatchLoaded")]
        MatchLoaded,

        [Display(ResourceType = typeof(DisplayResources), Name = "JudgeDreddActivated")]
        JudgeDreddActivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "JailBreakPrisonersActivated")]
        JailBreakPrisonersActivated,

        [Display(ResourceType = typeof(DisplayResources), Name = "KillStreak")]
        KillStreak,

        [Display(ResourceType = typeof(DisplayResources), Name = "PlayerEliminated")]
        PlayerEliminated,

        [Display(ResourceType = typeof(DisplayResources), Name = "WholeTeamKilled")]
        WholeTeamKilled,

        [Display(ResourceType = typeof(DisplayResources), Name = "KillFlagCarrier")]
        KillFlagCarrier,

        /// <summary>
        /// Last member, value 34; a new member added below it gets 35.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "DeviceEntersGame")]
        DeviceEntersGame,

    }

}
