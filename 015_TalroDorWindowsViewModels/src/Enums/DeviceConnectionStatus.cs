/*
 * Device connection states with explicit values 0 to 6; WaitingOnStatus, value 0, is the default.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum DeviceConnectionStatus {
        WaitingOnStatus = 0,
        Offline = 1,
        SyncedAndReady = 2,
        SyncedAndInGame = 3,
        SyncedToAnotherHost = 4,
        SyncedToAnotherHostInGame = 5,
        InQueue = 6
    }
}
