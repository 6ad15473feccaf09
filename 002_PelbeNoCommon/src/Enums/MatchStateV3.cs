namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known match states.
    /// </summary>
    public enum MatchStateV3
    {
        /// <summary>
        /// The match is initially populated and needs data downloaded.
        /// </summary>
        NeedsLoad = 0,

        /// <summary>
        /// The match devices are synced and has not started.
        /// </summary>
        Loaded = 1,

        /// <summary>
        /// The match is in a countdown.
        /// </summary>
        Countdown = 2,

        /// <summary>
        /// The match is running and players are scoring.
        /// </summary>
        Running = 3,

        /// <summary>
        /// The match is stopped.
        /// </summary>
        Stopping = 4,

        /// <summary>
        /// Match has been completed.
        /// </summary>
        Completed = 5,

        // Members the other parts use; numbers after those already given.
        Complete = Completed,
        CountingDown = Countdown,
        Dismissed = 8,
        Finished = 9,
        New = 10,
        Registering = 11,
        Started = Running,
        Stopped = 13,
    }
}
