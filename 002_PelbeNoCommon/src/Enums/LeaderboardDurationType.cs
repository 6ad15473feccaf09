namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the date filtering for the leaderboard.
    /// </summary>
    public enum LeaderboardDurationType
    {
        /// <summary>
        /// Specifies custom range.
        /// </summary>
        CustomRange = 0,

        /// <summary>
        /// Specifies last seven days.
        /// </summary>
        LastXDays = 1,

        /// <summary>
        /// Specifies last session.
        /// </summary>
        LastSession = 2,

        /// <summary>
        /// Specifies weekly.
        /// </summary>
        Weekly = 3,

        /// <summary>
        /// Specifies monthly.
        /// </summary>
        Monthly = 4,

        /// <summary>
        /// Specifies all time.
        /// </summary>
        AllTime = 5,

        // Members the other parts use; numbers after those already given.
        Custom = CustomRange,
    }
}
