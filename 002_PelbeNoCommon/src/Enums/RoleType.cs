namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the available roles type for this match.
    /// </summary>
    public enum RoleType
    {
        /// <summary>
        /// Specifies a custom role type.
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Specifies a player role type.
        /// </summary>
        Player = 1,

        /// <summary>
        /// Specifies a bad guy role type.
        /// </summary>
        BadGuys = 2,

        /// <summary>
        /// Specifies a good guy role type.
        /// </summary>
        GoodGuys = 3,

        /// <summary>
        /// Specifies a juggernaut role type.
        /// </summary>
        Juggernaut = 4,

        /// <summary>
        /// Specifies a judge role type.
        /// </summary>
        JudgeDredd = 5,

        /// <summary>
        /// Specifies a medic role type.
        /// </summary>
        Medic = 6,

        /// <summary>
        /// Specifies a machine gunner role type.
        /// </summary>
        MachineGunner = 7,

        /// <summary>
        /// Specifies an accessory role type.
        /// </summary>
        Accessory = 8,

        /// <summary>
        /// Specifies a infected role type.
        /// </summary>
        Infected,

        /// <summary>
        /// Specifies a John Connor role type.
        /// </summary>
        JohnConnor,

        // Members the other parts use; numbers after those already given.
        AlamoLeader = 11,
        AlamoWorker = 12,
        Alpha = 13,
        Arbitrator = 14,
        Assault = 15,
        Attacker = 16,
        BadGuy = 17,
        Base = 18,
        BlackHawkDownRanger = 19,
        Borg = 20,
        BorgQueen = 21,
        Boss1 = 22,
        Bravo = 23,
        Cannon = 24,
        ChallengerPlayer = 25,
        CommandCenter = 26,
        Commander = 27,
        Convict = 28,
        Cop = 29,
        Defender = 30,
        DetonatorHuntJudge = 31,
        Duty = 32,
        Enforcer = 33,
        EquipmentCameraPerson = 34,
        EquipmentTransmitter = 35,
        GoodGuy = 36,
        Halloween = 37,
        HealthDeposit = 38,
        HostBucket = 39,
        HostLeader = 40,
        Human = 41,
        HumanExecuted = 42,
        HumanLeftTeam = 43,
        HumanRightTeamSynergy = 44,
        HumanSurvivor = 45,
        HumanTeam = 46,
        Humans = 47,
        Instructor = 48,
        LoneWolf = 49,
        Mentor = 50,
        Military = 51,
        Monster = 52,
        Operator = 53,
        Other = 54,
        Other1 = 55,
        PlayersTeamSoundPerson = 56,
        Primary = 57,
        Prisoner = 58,
        Server = 59,
        Shooter = 60,
        ShootingTeamCameraPerson = 61,
        Solo = 62,
        Spectator = 63,
        Standard = 64,
        Support = 65,
        Survivor = 66,
        Swat = 67,
        TeamA = 68,
        TeamB = 69,
        TerminatorExecutioner = 70,
        Terrorist = 71,
        Texan = 72,
        Thug = 73,
        Thugs = 74,
        VeteranPlayer = 75,
        Vip = 76,
        Warden = 77,
        Weapon = 78,
        Zombie = 79,
    }
}
