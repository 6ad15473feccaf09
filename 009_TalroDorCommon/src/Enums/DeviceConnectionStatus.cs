/*
 * Lists the connection states a device can report, from awaiting status through offline, synced,
 * in game or queued.
 */
namespace TalroDor.Common.Enums
{
    public enum DeviceConnectionStatus
    {
        WaitingOnStatus,
        Offline,
        SyncedAndReady,
        SyncedAndInGame,
        SyncedToAnotherHost,
        SyncedToAnotherHostInGame,
        InQueue
    }
}
