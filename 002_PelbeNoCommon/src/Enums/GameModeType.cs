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

        // Members the other parts use; numbers after those already given.
        Airfield = 37,
        Alien = 38,
        Ammo = 39,
        AmmoDrop = 40,
        Assassins = 41,
        Assault = 42,
        BarcodeClimb = 43,
        Battle = 44,
        BattleQuest = 45,
        BattleQuestTraining = 46,
        Bazooka = 47,
        BlackHawkDown = BlackhawkDown,
        BlackHawkDownSoloVsAi = 48,
        Bomb = 49,
        BombsAway = 50,
        BorgTag = 51,
        Bounty = 52,
        CTF = 53,
        Campaign = 54,
        CaptureTheFlag = 55,
        Casual = 56,
        ChallengerVsChallenger = 57,
        ClassicHunting = 58,
        Cluster = 59,
        Collect = 60,
        ConvoyAmmo = 61,
        Countdown = 62,
        CustomMode = 63,
        DataDenial = 64,
        DeathMarchGauntlet = 65,
        DeathRun = 66,
        Deception = 67,
        DetonatorHunt = 68,
        Dinosaur = 69,
        DirtyBomb = 70,
        DominationInvade = 71,
        DominationProtect = 72,
        DominationWithRevive = 73,
        Dominion = 74,
        Donation = 75,
        EliminationOverthrow = 76,
        Escape = 77,
        Fides = 78,
        FragOut = 79,
        FreeRage = 80,
        FreezeTag = 81,
        FrostyArcade = 82,
        GameAction = 83,
        Gauntlet = 84,
        Ghost = 85,
        GrubHunt = 86,
        GunUp = 87,
        HalfTimeRevival = 88,
        Halloween = 89,
        HalloweenGame = 90,
        HardPoint = 91,
        Hero = 92,
        HeroBattleArea = 93,
        HeroHostage = 94,
        HitFactor = 95,
        Hostage = 96,
        Hunters = 97,
        HvZ = 98,
        Infection = 99,
        Jailbreak = JailBreak,
        JudgeDreddDarkGames = 100,
        JuggernautLethalGames = 101,
        KOTH = 102,
        KOTH_TwoZoneSafe = 103,
        KOTH_TwoZonesAlternating = 104,
        KTS = 105,
        KamikazeClassic = 106,
        KingOfTheHill = 107,
        KnockoutControl = 108,
        LastManStanding = 109,
        LastManStandingGhost = 110,
        MakeItRain = 111,
        Marksman = 112,
        MasteryRangeTargetShootingGallery = 113,
        Match = 114,
        Medics = 115,
        MedicsElimination = 116,
        MilitaryIntelligence = 117,
        MissionIntelligenceMission1 = 118,
        MissionMedic = 119,
        MissionReaper = 120,
        Moneyball = 121,
        OneHitPanic = 122,
        Other = 123,
        PartyTime = 124,
        PiatlaKirianWilliams = 125,
        Plot = 126,
        Power = 127,
        Practice = 128,
        PreSeasonBasketball = 129,
        PreSeasonVolleyball = 130,
        Race = 131,
        Rage = 132,
        Rampage = 133,
        Reaction = 134,
        Reapers = 135,
        Recon = 136,
        RespawnDeathMatch = 137,
        Reverse = 138,
        RfidHacker = 139,
        Ricochet = 140,
        RoundElim = 141,
        SWAT = Swat,
        SchoolBell = 142,
        ShipAssault = 143,
        Siege = 144,
        Speed = 145,
        Squadster = 146,
        Standard = 147,
        Survivor = 148,
        TDM = 149,
        TacticalDM = 150,
        TankRule = 151,
        Target = 152,
        TargetPractice = 153,
        TeamBattle = 154,
        TeamCombat = 155,
        TeamDeathMatch = 156,
        TeamDeathmatch = TeamDeathMatch,
        TeamDeathmatchScoreTo70 = 157,
        TeamElimination = 158,
        TerminatorOperation = 159,
        ThugRun = 160,
        ThugRunClassic = 161,
        TickTock = 162,
        Training = 163,
        Trouble = 164,
        UBL = Ubl,
        UblGreen = 165,
        UltimateBattleLaser = 166,
        UniversalBattleLeagueScoreTo1000 = 167,
        VirtualGun1Shot = 168,
        VirtualGun2Shot = 169,
        VirtualGun3Shot = 170,
        VirtualGun4Shot = 171,
        VirtualGun5Shot = 172,
        VirusOutbreak = 173,
        War = 174,
        WhacAMole = 175,
        WhackaMole = WhackAMole,
        Zombie = 176,
        ZombieGenocide = 177,
        ZombieInfection = 178,
        ZombieMonsterHunt = 179,
        ZombieMutual = 180,
        Zombies = 181,
        Playsets = 182,
    }
}
