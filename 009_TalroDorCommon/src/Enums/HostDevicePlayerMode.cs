/*
 * Player modes a host device can apply, each paired through a Display attribute with the
 * DisplayResources entry of the same name.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum HostDevicePlayerMode
    {
        /// <summary>
        /// Members take implicit values starting at 0 for Normal, so inserting or reordering
        /// members changes the number of every later mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Normal), ResourceType = typeof(DisplayResources))]
        Normal,
        [Display(Name = nameof(DisplayResources.Zombie), ResourceType = typeof(DisplayResources))]
        Zombie,
        /// <summary>
        /// The Medic members combine three actions (Respawn, Heal, GunHeal) with two scopes (Team,
        /// All), and each has its own resource key.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicRespawnTeam), ResourceType = typeof(DisplayResources))]
        MedicRespawnTeam,
        [Display(Name = nameof(DisplayResources.MedicRespawnAll), ResourceType = typeof(DisplayResources))]
        MedicRespawnAll,
        [Display(Name = nameof(DisplayResources.MedicHealTeam), ResourceType = typeof(DisplayResources))]
        MedicHealTeam,
        [Display(Name = nameof(DisplayResources.MedicHealAll), ResourceType = typeof(DisplayResources))]
        MedicHealAll,
        [Display(Name = nameof(DisplayResources.MedicGunHealTeam), ResourceType = typeof(DisplayResources))]
        MedicGunHealTeam,
        [Display(Name = nameof(DisplayResources.MedicGunHealAll), ResourceType = typeof(DisplayResources))]
        MedicGunHealAll
    }
}
