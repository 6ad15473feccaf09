namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the state of a match.
    /// </summary>
    public enum MatchPlayState
    {
        /// <summary>
        /// Specifies that the match is waiting for a start signal.
        /// </summary>
        WaitingOnStart = 0,

        /// <summary>
        /// Specifies that the match is currently in a countdown.
        /// </summary>
        Countdown = 1,

        /// <summary>
        /// Specifies the match is currently in play.
        /// </summary>
        Running = 2,

        /// <summary>
        /// Specifies that the match is currently waiting to completely stop.
        /// </summary>
        Stopping = 3,

        /// <summary>
        /// Specifies that the match has completed.
        /// </summary>
        Completed = 4,

        /// <summary>
        /// Specifies that the match is waiting on final information such as events or scoreboards.
        /// </summary>
        WaitingOnFinalData = 5,

        // Members the other parts use; numbers after those already given.
        InProgress = Running,
        NotStarted = WaitingOnStart,
        PausedWithHooters = 8,
        Ready = 9,
        Stopped = 10,
        Tied = 11,

        // The match screens' other names for the states above.
        Inactive = WaitingOnStart,
        MatchCountdown = Countdown,
        Starting = Countdown,
        MatchActive = Running,
        Playing = Running,
        Active = Running,
        Finished = Completed,
        CompleteCorrect = Completed,
        ReadyToStart = Stopped,
    }
}
