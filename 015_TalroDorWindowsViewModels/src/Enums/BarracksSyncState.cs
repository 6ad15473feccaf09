/*
 * Off, value 0, is the default of these three sync states.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum BarracksSyncState {
        Off,
        WaitingOnTaskQueue,
        Running
    }
}
