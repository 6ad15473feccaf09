namespace PelbeNo.Common.Enums
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the output columns for the leaderboard.
    /// </summary>
    [Flags]
    public enum LeaderboardFieldFlags
    {
        /// <summary>
        /// Specifies the username should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Player), Order = -1)]
        Username = 0,

        /// <summary>
        /// Specifies the home location should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Location), Order = -1)]
        HomeLocation = 1 << 0,

        /// <summary>
        /// Specifies the score should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Score), Order = 10)]
        Score = 1 << 1,

        /// <summary>
        /// Specifies the score overs one minute should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ScoreOverMin), Order = 11)]
        ScorePerMinute = 1 << 22,

        /// <summary>
        /// Specifies the score overs session should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ScoreOverSession), Order = 12)]
        ScorePerSession = 1 << 2,

        /// <summary>
        /// Specifies the kills should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Kills), Order = 20)]
        Kills = 1 << 3,

        /// <summary>
        /// Specifies the kills overs one minute should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.KillsOverMin), Order = 21)]
        KillsPerMinute = 1 << 23,

        /// <summary>
        /// Specifies the kills overs session should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.KillsOverSession), Order = 22)]
        KillsPerSession = 1 << 4,

        /// <summary>
        /// Specifies the KDR should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.KDR), Order = 23)]
        KillDeathRatio = 1 << 5,

        /// <summary>
        /// Specifies the kill streak should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.KillStreak), Order = 24)]
        KillStreak = 1 << 6,

        /// <summary>
        /// Specifies the accuracy should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Accuracy), Order = 30)]
        Accuracy = 1 << 7,

        /// <summary>
        /// Specifies the wins should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Wins), Order = 40)]
        Wins = 1 << 8,

        /// <summary>
        /// Specifies the losses should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Losses), Order = 41)]
        Losses = 1 << 9,

        /// <summary>
        /// Specifies the win loss ratio should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.WinLossRatio), Order = 42)]
        WinLossRatio = 1 << 10,

        /// <summary>
        /// Specifies the total time played should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TimePlayed), Order = 50)]
        TimePlayed = 1 << 11,

        /// <summary>
        /// Specifies the total sessions played should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Sessions), Order = 51)]
        SessionsPlayed = 1 << 12,

        /// <summary>
        /// Specifies the bell rings should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.BellRings), Order = 31)]
        BellRings = 1 << 13,

        /// <summary>
        /// Specifies the domination takeovers should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DominationTakeovers), Order = 32)]
        DominationTakeovers = 1 << 14,

        /// <summary>
        /// Specifies the hacker takeovers should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.HackerTakeovers), Order = 33)]
        HackerTakeovers = 1 << 15,

        /// <summary>
        /// Specifies the platoon captures should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PlatoonCaptures), Order = 34)]
        PlatoonCaptures = 1 << 16,

        /// <summary>
        /// Specifies the recon captures should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ReconRunCaptures), Order = 35)]
        ReconCaptures = 1 << 17,

        /// <summary>
        /// Specifies the rush captures should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.RushCaptures), Order = 36)]
        RushCaptures = 1 << 18,

        /// <summary>
        /// Specifies the whack a mole captures should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.WhackAMoleCaptures), Order = 37)]
        WhackAMoleCaptures = 1 << 19,

        /// <summary>
        /// Specifies the objectives should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Objectives), Order = 38)]
        Objectives = 1 << 20,

        /// <summary>
        /// Specifies the achievements should be included.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Achievements), Order = 60)]
        Achievements = 1 << 21,
    }
}
