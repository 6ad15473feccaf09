namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Attributes;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the different match types.
    /// </summary>
    public enum GameModeType
    {
        /// <summary>
        /// Specifies the custom match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Custom))]
        Custom = 0,

        /// <summary>
        /// Specifies the deathmatch match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TeamDeathmatch), Order = 20)]
        Deathmatch = 1,

        /// <summary>
        /// Specifies the safe cracker match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.SafeCracker))]
        SafeCracker = 2,

        /// <summary>
        /// Specifies the military intel match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.MilitaryIntel))]
        MilitaryIntel = 3,

        /// <summary>
        /// Specifies the ubl match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Ubl))]
        Ubl = 4,

        /// <summary>
        /// Specifies the blackhawk down match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.BlackhawkDown))]
        BlackhawkDown = 5,

        /// <summary>
        /// Specifies the supply grab match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.SupplyGrab))]
        SupplyGrab = 6,

        /// <summary>
        /// Specifies the elimination match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Elimination))]
        Elimination = 7,

        /// <summary>
        /// Specifies the juggernaut match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Juggernaut))]
        Juggernaut = 8,

        /// <summary>
        /// Specifies the judge dredd match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JudgeDredd))]
        JudgeDredd = 9,

        /// <summary>
        /// Specifies the medic match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Medic))]
        Medic = 10,

        /// <summary>
        /// Specifies the domination match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Domination))]
        Domination = 11,

        /// <summary>
        /// Specifies the hells bells match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.HellsBells))]
        HellsBells = 12,

        /// <summary>
        /// Specifies the domestic threat match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DomesticThreat))]
        DomesticThreat = 13,

        /// <summary>
        /// Specifies the swat match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Swat))]
        Swat = 14,

        /// <summary>
        /// Specifies the espionage match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Espionage))]
        Espionage = 15,

        /// <summary>
        /// Specifies the borg match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Borg))]
        Borg = 16,

        /// <summary>
        /// Specifies the reaper match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Reaper))]
        Reaper = 17,

        /// <summary>
        /// Specifies the alamo match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Alamo))]
        Alamo = 18,

        /// <summary>
        /// Specifies the sniper match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Sniper))]
        Sniper = 19,

        /// <summary>
        /// Specifies the whack a mole match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.WhackAMole))]
        WhackAMole = 20,

        /// <summary>
        /// Specifies the recon run match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ReconRun))]
        ReconRun = 21,

        /// <summary>
        /// Specifies the big boss match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.BigBoss))]
        BigBoss = 22,

        /// <summary>
        /// Specifies the infected match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Infected))]
        Infected = 23,

        /// <summary>
        /// Specifies the jail break match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.JailBreak))]
        JailBreak = 24,

        /// <summary>
        /// Specifies the terminator match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Terminator))]
        Terminator = 25,

        /// <summary>
        /// Specifies the shooting gallery match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ShootingGallery))]
        [TargetGameMode]
        ShootingGallery = 26,

        /// <summary>
        /// Specifies the tactical assault match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TacticalAssault))]
        [TargetGameMode]
        TacticalAssault = 27,

        /// <summary>
        /// Specifies the tactical course match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.TacticalCourse))]
        [TargetGameMode]
        TacticalCourse = 28,

        /// <summary>
        /// Specifies the simon says match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.SimonSays))]
        [TargetGameMode]
        SimonSays = 29,

        /// <summary>
        /// Specifies the shooting gallery targets match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.ShootingGallery))]
        [TargetGameMode]
        ShootingGalleryTargets = 30,

        /// <summary>
        /// Specifies the platoon match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Platoon))]
        Platoon = 31,

        /// <summary>
        /// Specifies the rush match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Rush))]
        Rush = 32,

        /// <summary>
        /// Specifies the hacker match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Hacker))]
        Hacker = 33,

        /// <summary>
        /// Specifies the end of days match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.EndOfDays))]
        EndOfDays = 34,

        /// <summary>
        /// Specifies the free for all match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.FreeForAll), Order = 10)]
        FreeForAll = 35,

        /// <summary>
        /// Specifies the test match type.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Test), Order = 0)]
        Test = 36,
    }
}
