namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Sync progress of an item.
    /// </summary>
    public enum SyncStatus
    {
        Unsynced,
        Syncing,
        Synced
    }
}
