/*
 * Target game modes with explicit values 0 to 3.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum TargetGameMode {
        TacticalAssault = 0,
        TacticalCourse = 1,
        ShootingGallery = 2,
        SimonSays = 3
    }
}
