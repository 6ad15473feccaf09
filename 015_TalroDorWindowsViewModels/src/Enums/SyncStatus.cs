/*
 * Sync progress, from Unsynced, the zero default, to Synced.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum SyncStatus {
        Unsynced,
        Syncing,
        Synced
    }
}
