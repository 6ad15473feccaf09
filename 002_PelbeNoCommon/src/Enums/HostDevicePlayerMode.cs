namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies primary player modes.
    /// </summary>
    public enum HostDevicePlayerMode
    {
        /// <summary>
        /// Specifies normal mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Normal), ResourceType = typeof(DisplayResources))]
        Normal,

        /// <summary>
        /// Specifies zombie mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Zombie), ResourceType = typeof(DisplayResources))]
        Zombie,

        /// <summary>
        /// Specifies medic team respawn mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicRespawnTeam), ResourceType = typeof(DisplayResources))]
        MedicRespawnTeam,

        /// <summary>
        /// Specifies medic all respawn mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicRespawnAll), ResourceType = typeof(DisplayResources))]
        MedicRespawnAll,

        /// <summary>
        /// Specifies medic team heal mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicHealTeam), ResourceType = typeof(DisplayResources))]
        MedicHealTeam,

        /// <summary>
        /// Specifies medic all heal mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicHealAll), ResourceType = typeof(DisplayResources))]
        MedicHealAll,

        /// <summary>
        /// Specifies medic gun team heal mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicGunHealTeam), ResourceType = typeof(DisplayResources))]
        MedicGunHealTeam,

        /// <summary>
        /// Specifies medic gun all heal mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MedicGunHealAll), ResourceType = typeof(DisplayResources))]
        MedicGunHealAll,

        // Members the other parts use; numbers after those already given.
        Alpha = 8,
        Bravo = 9,
        Browser = 10,
        Medic = 11,
        MedicForcedByAdministrator = 12,
        MedicModeHealAll = 13,
        MedicModeHealTeam = 14,
        MedicModeRespawnAll = 15,
        MedicModeRespawnTeam = 16,
        Observer = 17,
        ReclaimMedic = 18,
        Redeemer = 19,
        Respawn = 20,
        RespawnFunction = 21,
        Unknown = 22,
        ZombieMode = 23,
        Shooter = 24,
    }
}
