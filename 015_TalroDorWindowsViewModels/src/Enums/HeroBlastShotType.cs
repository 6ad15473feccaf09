/*
 * Shot types, with Standard as the zero default value.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum HeroBlastShotType {
        Standard,
        Blast,
        MachineGun,
        Medic
    }
}
