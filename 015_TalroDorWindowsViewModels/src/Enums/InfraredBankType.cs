/*
 * Bank choices 1 to 5, with Random as 0 and default.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum InfraredBankType {
        Random = 0,
        Bank1 = 1,
        Bank2 = 2,
        Bank3 = 3,
        Bank4 = 4,
        Bank5 = 5
    }
}
