namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Sync progress of an item.
    /// </summary>
    public enum SyncStatus
    {
        Unsynced,
        Syncing,
        Synced,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        NoDevice = 3,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        NotSynced = Unsynced
    }
}
