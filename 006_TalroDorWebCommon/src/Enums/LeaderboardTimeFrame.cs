using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration for leaderboard frame.
    /// </summary>
    public enum LeaderboardTimeFrame {
        /// <summary>
        /// Display all players on leaderboard.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "AllTime")]
        Overall = 0,

        /// <summary>
        /// Display players who played in the last 30 days.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Last30Days")]
        Monthly,

        /// <summary>
        /// Display players who played in the last 7 days
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Last7Days")]
        Weekly,

        /// <summary>
        /// Display players who played within the last 24 hours.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Last24Hours")]
        Daily,

        /// <summary>
        /// Display players from the last play session.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "LastSession")]
        LastFieldSession
    }
}
