/*
 * Defines two enums: ShowEventType, the kinds of match and show events, and
 * MobileDeviceAcceptedStatus. The first 37 members of ShowEventType carry a Display attribute that
 * names a DisplayResources property for their label. Neither enum gives explicit values, so each
 * member's number is its position, and any insert or reorder renumbers the members after it.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Data
{
	/// <summary>
	/// Members are numbered by position: CountdownStart is 0, FirstKill 7, TimeElapsedRepeating 36
	/// and TimerPause 37. HostDeviceIsHitOnVest, the last of 88, is 87. New members added at the
	/// end keep every existing number.
	/// </summary>
	public enum ShowEventType
	{
		/// <summary>
		/// With ResourceType set, DisplayAttribute.GetName reads the static DisplayResources
		/// property with the given name, so the label comes from that resource class rather than
		/// from the member name. Using nameof turns a missing resource property into a compile
		/// error.
		/// </summary>
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.CountdownStart))]
		CountdownStart,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.CountdownEnd))]
		CountdownEnd,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.MatchStart))]
		MatchStart,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.MatchEnd))]
		MatchEnd,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.WinnerChosen))]
		WinnerChosen,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TimeElapsed))]
		TimeElapsed,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TimeRemaining))]
		TimeRemaining,
		/// <summary>
		/// The label comes from the FirstElimination resource; the member's own name plays no part
		/// in it.
		/// </summary>
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.FirstElimination))]
		FirstKill,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Hit))]
		Hit,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Kill))]
		Kill,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.BellHit))]
		BellHit,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DominationTakeover))]
		DominationTakeover,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JailbreakEscape))]
		JailbreakEscape,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ReconRunScore))]
		ReconRunScore,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TenTicketsRemaining))]
		TenTicketsRemaining,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TeamDominating))]
		TeamDominating,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.BorgHealthRemaining))]
		BorgHealthRemaining,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DominationTubeTwoThirds))]
		DominationTubeTwoThirds,
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ManualPlay))]
		ManualPlay,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TargetActivated))]
		TargetActivated,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TargetCaptured))]
		TargetCaptured,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TargetDeactivated))]
		TargetDeactivated,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DominationTubeActivated))]
		DominationTubeActivated,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DominationTubeDeactivated))]
		DominationTubeDeactivated,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.RoundAdvanced))]
		RoundAdvanced,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JuggernautActivated))]
		JuggernautActivated,
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JuggernautHit))]
		JuggernautHit,
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.MatchLoaded))]
        MatchLoaded,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JudgeDreddActivated))]
		JudgeDreddActivated,
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JailBreakPrisonersActivated))]
        JailBreakPrisonersActivated,
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.KillStreak))]
        KillStreak,
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PlayerEliminated))]
        PlayerEliminated,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.WholeTeamKilled))]
		WholeTeamKilled,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.KillFlagCarrier))]
		KillFlagCarrier,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DeviceEntersGame))]
		DeviceEntersGame,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TargetHitOutOfGame))]
		TargetHitOutOfGame,
		[Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TimeElapsedRepeating))]
		TimeElapsedRepeating,

		// The show editor's actions and the match show triggers the desktop program names; they have no
		// label resource yet, so lists show the member name.
		TimerPause, TimerStop, TimerStart, MatchReset, MatchDuration, TieBreakerDuration,
		/// <summary>
		/// Numbering runs on across these rows without gaps: the row above is 37 to 42, this row is
		/// 43 to 48, and each further row adds six, up to FlagReturned at 85 and
		/// HostDeviceIsHitOnVest at 87.
		/// </summary>
		MatchWinner, MatchLoser, MatchTie, MatchPlayerKills, DisableScoring, EnableScoring,
		SwitchBrackets, TimeExpired, MonitorPlayerAFK, MonitorPlayerDisconnected, HealthUpdated, PlayerRespawn,
		PlayerKillDeath, PlayerDeath, PlayerKill, PlayerChange, ChangePlayerName, DisconnectAllPlayers,
		DisconnectPlayer, RestartServer, RestartRound, PostMatchScore, EnableEquipment, DisableEquipment,
		ExecuteCommand, Delay, ReloadPage, ChangeShow, EightNozzleLights, LightingShow,
		/// <summary>
		/// TargetHit (75) and PlayerHit (77) are separate values from the labelled
		/// TargetHitOutOfGame (35) and Hit (8).
		/// </summary>
		BatteryLevel, InfraredCheck, TargetHit, PlayerShot, PlayerHit, TeamEliminated,
		Proximity, TargetDestroyed, BaseCaptured, TeamScored, TeamRespawn, FlagCaptured,
		FlagReturned, TurfWarScoreOneFromWinning, HostDeviceIsHitOnVest
	}

	/// <summary>
	/// Order gives No=0, Never=1, Once=2, Always=3, Online=4, Assigned=5; reordering changes any stored values.
	/// </summary>
	public enum MobileDeviceAcceptedStatus
	{
		/// <summary>
		/// No is 0, the default of the type, so an unset field or a zero read from storage means
		/// No.
		/// </summary>
		No,
		Never,
		Once,
		Always,
		Online,
		/// <summary>
		/// Assigned is the highest value, 5; a stored number above it casts without error but
		/// matches no named member.
		/// </summary>
		Assigned
	}
}
