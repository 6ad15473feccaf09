namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the different report types that can be printed.
    /// </summary>
    public enum PrintReportType
    {
        /// <summary>
        /// Specifies mission summary.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.MissionSummary))]
        MissionSummary = 0,

        /// <summary>
        /// Specifies leaderboard.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Leaderboard))]
        Leaderboard,

        /// <summary>
        /// Specifies player summary.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PlayerSummary))]
        PlayerSummary,

        /// <summary>
        /// Specifies player summary and leaderboard.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PlayerSummaryAndLeaderboard))]
        PlayerSummaryAndLeaderboard,

        /// <summary>
        /// Specifies traditional laser tag file.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TraditionalLaserTag))]
        TraditionalLaserTag,

        // Members the other parts use; numbers after those already given.
        MatchSummary = MissionSummary,
        TradTag = TraditionalLaserTag,
    }
}
