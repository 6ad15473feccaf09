/*
 * Start modes: Broadcast, value 0 and default, or Individual.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum MatchStartMode {
        Broadcast,
        Individual
    }
}
