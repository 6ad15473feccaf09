/*
 * Match phases in order, from WaitingOnStart, the zero default, to Completed.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum MatchPlayState {
        WaitingOnStart,
        Countdown,
        Running,
        Stopping,
        Completed
    }
}
