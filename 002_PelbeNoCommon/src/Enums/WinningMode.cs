/*
 * Selects how a game's winner is decided, stored as a byte, so every value must stay within 0 to
 * 255; the highest used is 101. Members 0 to 23 carry localized display names, and the commented
 * ones state their goal as a goalMet amount. Later members have no Display attribute, and two of
 * them, BlackHawkDown and TeamDeathMatch, are aliases sharing a value with an earlier member.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    public enum WinningMode : byte
    {
        //Manual goalMet Mode
        [Display(Name = nameof(DisplayResources.Manual), ResourceType = typeof(DisplayResources))]
        Manual = 0,

        //One team must kill goalMet amount of times
        [Display(
            Name = nameof(DisplayResources.TeamDeathmatch),
            ResourceType = typeof(DisplayResources)
        )]
        TeamDeathmatch = 1,

        //Must shoot goalMet amount of bells locations
        [Display(Name = nameof(DisplayResources.HellsBells), ResourceType = typeof(DisplayResources))]
        HellsBells = 2,

        //That team must keep control of goalMet amount of boxes
        [Display(
            Name = nameof(DisplayResources.DominationBox),
            ResourceType = typeof(DisplayResources)
        )]
        DominationBox = 3,

        //Must kill tickets/enemy tickets
        [Display(Name = nameof(DisplayResources.Tickets), ResourceType = typeof(DisplayResources))]
        Tickets = 4,

        //One Team must kill everyone else first
        [Display(
            Name = nameof(DisplayResources.LastTeamStanding),
            ResourceType = typeof(DisplayResources)
        )]
        LastTeamStanding = 5,

        //One Player must kill everyone else first
        [Display(
            Name = nameof(DisplayResources.LastManStanding),
            ResourceType = typeof(DisplayResources)
        )]
        LastManStanding = 6,

        /// <summary>
        /// No member takes 7: LastManStanding is 6 and Juggernaut is 8, so a stored 7 is a valid
        /// byte with no name.
        /// </summary>
        [Display(
            Name = nameof(DisplayResources.Juggernaut),
            ResourceType = typeof(DisplayResources)
        )]
        Juggernaut = 8,

        [Display(
            Name = nameof(DisplayResources.JudgeDredd),
            ResourceType = typeof(DisplayResources)
        )]
        JudgeDredd = 9,

        [Display(
            Name = nameof(DisplayResources.BlackhawkDown),
            ResourceType = typeof(DisplayResources)
        )]
        BlackhawkDown = 10,

        [Display(Name = nameof(DisplayResources.Borg), ResourceType = typeof(DisplayResources))]
        Borg = 11,

        [Display(Name = nameof(DisplayResources.Alamo), ResourceType = typeof(DisplayResources))]
        Alamo = 12,

        [Display(Name = nameof(DisplayResources.Sniper), ResourceType = typeof(DisplayResources))]
        Sniper = 13,

        [Display(
            Name = nameof(DisplayResources.WhackAMole),
            ResourceType = typeof(DisplayResources)
        )]
        WhackAMole = 14,

        [Display(Name = nameof(DisplayResources.ReconRun), ResourceType = typeof(DisplayResources))]
        ReconRun = 15,

        [Display(Name = nameof(DisplayResources.BigBoss), ResourceType = typeof(DisplayResources))]
        BigBoss = 16,

        [Display(
            Name = nameof(DisplayResources.Infected),
            ResourceType = typeof(DisplayResources)
        )]
        Infected = 17,

        [Display(Name = nameof(DisplayResources.JailBreak), ResourceType = typeof(DisplayResources))]
        JailBreak = 18,

        [Display(
            Name = nameof(DisplayResources.Terminator),
            ResourceType = typeof(DisplayResources)
        )]
        Terminator = 19,

        [Display(
            Name = nameof(DisplayResources.ShootingGallery),
            ResourceType = typeof(DisplayResources)
        )]
        ShootingGallery = 20,

        [Display(
            Name = nameof(DisplayResources.Platoon),
            ResourceType = typeof(DisplayResources)
        )]
        Platoon = 21,

        [Display(Name = nameof(DisplayResources.Rush), ResourceType = typeof(DisplayResources))]
        Rush = 22,

        [Display(Name = nameof(DisplayResources.Hacker), ResourceType = typeof(DisplayResources))]
        Hacker = 23,

        // Members the other parts use; numbers after those already given.
        BestOf1 = 24,
        /// <summary>
        /// BestOf members are numbered in the alphabetical order of their names, not by round
        /// count: BestOf1 is 24, BestOf101 is 25 and BestOf3 is 36, so the value cannot be used to
        /// compute a round count.
        /// </summary>
        BestOf101 = 25,
        BestOf11 = 26,
        BestOf13 = 27,
        BestOf15 = 28,
        BestOf17 = 29,
        BestOf19 = 30,
        BestOf21 = 31,
        BestOf23 = 32,
        BestOf25 = 33,
        BestOf27 = 34,
        BestOf29 = 35,
        /// <summary>
        /// For example BestOf3 (36) is greater than BestOf29 (35), so sorting or range checks on
        /// the value give the wrong round order.
        /// </summary>
        BestOf3 = 36,
        BestOf31 = 37,
        BestOf33 = 38,
        BestOf35 = 39,
        BestOf37 = 40,
        BestOf39 = 41,
        BestOf41 = 42,
        BestOf43 = 43,
        BestOf45 = 44,
        BestOf47 = 45,
        BestOf49 = 46,
        BestOf5 = 47,
        BestOf51 = 48,
        BestOf53 = 49,
        BestOf55 = 50,
        BestOf57 = 51,
        BestOf59 = 52,
        BestOf61 = 53,
        BestOf63 = 54,
        BestOf65 = 55,
        BestOf67 = 56,
        BestOf69 = 57,
        BestOf7 = 58,
        BestOf71 = 59,
        BestOf73 = 60,
        BestOf75 = 61,
        BestOf77 = 62,
        BestOf79 = 63,
        BestOf81 = 64,
        BestOf83 = 65,
        BestOf85 = 66,
        BestOf87 = 67,
        BestOf89 = 68,
        BestOf9 = 69,
        BestOf91 = 70,
        BestOf93 = 71,
        BestOf95 = 72,
        BestOf97 = 73,
        BestOf99 = 74,
        BigBossTakedown = 75,
        /// <summary>
        /// BlackHawkDown differs from BlackhawkDown only in letter case and shares its value 10, so
        /// Enum.ToString may return either name for 10.
        /// </summary>
        BlackHawkDown = BlackhawkDown,
        /// <summary>
        /// Domination (76) is a separate value from DominationBox (3), as TheAlamo (91) is from
        /// Alamo (12) and BigBossTakedown (75) from BigBoss (16).
        /// </summary>
        Domination = 76,
        FFAHighestScore = 77,
        GoalSetting = 78,
        HQAssault = 79,
        HighestPoints = 80,
        HighestScore = 81,
        InfectedHide = 82,
        Manual_Teams_Win = 83,
        /// <summary>
        /// None is 84, not 0; a default-initialized value is Manual.
        /// </summary>
        None = 84,
        NukeRush = 85,
        NumberOfTickets = 86,
        SecTeamControl = 87,
        SingleRound = 88,
        SniperTagging = 89,
        /// <summary>
        /// Solo (90) and Team (97) do not match TargetType.Solo (3) or TargetType.Team (2), so
        /// casting between the two enums by number won't keep the name.
        /// </summary>
        Solo = 90,
        TheAlamo = 91,
        TimedSetting = 92,
        WhackAHuman = 93,
        MostJoysticksInBucketsNeutralHQ = 94,
        SniperPoints = 95,
        ZombieInfectionSurvival = 96,
        Team = 97,
        TimeAndScore = 98,
        HotZone = 99,
        SuddenDeath = 100,
        Zombie = 101,
        /// <summary>
        /// TeamDeathMatch differs from TeamDeathmatch only in the case of one letter and equals 1,
        /// so both names read the same value.
        /// </summary>
        TeamDeathMatch = TeamDeathmatch,
    }
}
