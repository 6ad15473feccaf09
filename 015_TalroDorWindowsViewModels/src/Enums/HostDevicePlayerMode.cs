/*
 * Player modes with explicit values 0 to 7, each labelled from the DisplayResources key of the
 * same name.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    /// <summary>
    ///     Use for controlling the player behavior
    /// </summary>
    public enum HostDevicePlayerMode {
        /// <summary>
        /// Normal, value 0, is what an unset mode field holds.
        /// </summary>
        [Display(Name = "Normal", ResourceType = typeof(DisplayResources))] Normal = 0,

        [Display(Name = "Zombie", ResourceType = typeof(DisplayResources))] Zombie = 1,

        /// <summary>
        /// The six Medic modes combine an action (respawn, heal, gun heal) with a scope: team forms
        /// take the even values 2, 4 and 6, all forms the odd values 3, 5 and 7.
        /// </summary>
        [Display(Name = "MedicRespawnTeam", ResourceType = typeof(DisplayResources))] MedicRespawnTeam = 2,

        [Display(Name = "MedicRespawnAll", ResourceType = typeof(DisplayResources))] MedicRespawnAll = 3,

        [Display(Name = "MedicHealTeam", ResourceType = typeof(DisplayResources))] MedicHealTeam = 4,

        [Display(Name = "MedicHealAll", ResourceType = typeof(DisplayResources))] MedicHealAll = 5,

        [Display(Name = "MedicGunHealTeam", ResourceType = typeof(DisplayResources))] MedicGunHealTeam = 6,

        [Display(Name = "MedicGunHealAll", ResourceType = typeof(DisplayResources))] MedicGunHealAll = 7
    }
}
