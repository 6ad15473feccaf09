namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the location of deta for leaderboards.
    /// </summary>
    public enum LeaderboardDataType
    {
        /// <summary>
        /// Specifies global leaderboard data.
        /// </summary>
        Global = 0,

        /// <summary>
        /// Specifies facility leaderboard data.
        /// </summary>
        Facility = 1,
    }
}
