using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration for leaderboard types.
    /// </summary>
    public enum LeaderboardType {
        /// <summary>
        /// Display leaderboard ordered by highest score.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Score")]
        Score = 1,

        /// <summary>
        /// Display leaderboard ordered by highest scores per minute played.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "ScoreOverMin")]
        ScorePerMin = 2,

        /// <summary>
        /// Display leaderboard ordered by highest number of kills.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Kills")]
        Kills = 3,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest number of kills per minutes played.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "KillsOverMin")]
        KillsPerMin = 4,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest kill to death ratio.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "KDR")]
        KillDeathRatio = 5,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest accuracy.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Accuracy")]
        Accuracy = 6,

        /// <summary>
        /// Display leaderboard order by player with the greatest number of kills before getting hit.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "KillStreak")]
        KillStreak = 7,

        /// <summary>
        /// Display leaderboard order by player with the greatest number of kills before getting hit.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "KillStreak")]
        KillStreakBeforeHit = 8,

        /// <summary>
        /// Display leaderboard ordered by players with most head shot kills.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Headshots")]
        HeadShots = 9,

        /// <summary>
        /// Display leaderboard ordered by players with most wins.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Wins")]
        Wins = 10,

        /// <summary>
        /// Display leaderboard ordered by players who most number of losses.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Losses")]
        Losses = 11,

        /// <summary>
        /// Display leaderboard ordered by players with the most wins to losses ratio.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "WinLossRatio")]
        WinLossRatio = 12,

        /// <summary>
        /// Display the leaderboard ordered by players who played the most time. 
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "TimePlayed")]
        TimePlayed = 13,

        /// <summary>
        /// Display the leaderboard ordered by the players who earned the most achievements.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Achievements")]
        Achievement = 14,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest number of kills per session.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "KillsOverSession")]
        KillsPerSession = 15,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest score per session.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "ScoreOverSession")]
        ScorePerSession = 16,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest number of session played.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Sessions")]
        SessionsPlayed = 17,

        /// <summary>
        /// Display leaderboard ordered by players with the greatest kill to hit ratio.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "KBR")]
        KillHitRatio = 18
    }
}
