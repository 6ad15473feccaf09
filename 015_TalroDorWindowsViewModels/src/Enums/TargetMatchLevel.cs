/*
 * Levels 1 to 5; default value 0 matches no named level.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum TargetMatchLevel {
        Level1 = 1,
        Level2,
        Level3,
        Level4,
        Level5
    }
}
