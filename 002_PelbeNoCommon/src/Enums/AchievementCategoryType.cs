/*
 * Numbers each achievement category explicitly. Members 0 to 36 carry marker attributes plus a
 * DataAnnotations Display attribute whose Name is a property name on DisplayResources, so the
 * label is fetched from that resource type at run time. Members from 37 on carry no attributes at
 * all, and two of them are aliases that reuse an earlier number.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums;

/// <summary>
///     Represents all achievement categories
/// </summary>
public enum AchievementCategoryType
{
    /// <summary>
    /// All carries all three markers and is the sole member with Apocalypse; being 0, it is also
    /// the value of default(AchievementCategoryType) and of any unset field of this type.
    /// </summary>
    [Tactical]
    [Apocalypse]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.All), ResourceType = typeof(DisplayResources))]
    All = 0,

    /// <summary>
    /// Each member's Tactical, DraveZo or Apocalypse markers say which product lines list it. A
    /// category with none of them would show up in none of those lines.
    /// </summary>
    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.General), ResourceType = typeof(DisplayResources))]
    General = 1,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Campaign), ResourceType = typeof(DisplayResources))]
    Campaign = 2,

    /// <summary>
    /// ChallengeSystem is the first of 22 Tactical-only members; with All, 10 members marked both
    /// Tactical and DraveZo and 4 DraveZo-only ones, they make up the 37 attributed members.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.ChallengeSystem), ResourceType = typeof(DisplayResources))]
    ChallengeSystem = 3,

    /// <summary>
    /// Seasonal is one of the ten members marked both Tactical and DraveZo: General, Campaign,
    /// Seasonal, Borg, Domination, Elimination, Espionage, JudgeDredd, Juggernaut and Swat.
    /// </summary>
    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Seasonal), ResourceType = typeof(DisplayResources))]
    Seasonal = 4,

    /// <summary>
    /// Each value is written out, so moving a line renumbers nothing, but changing a number changes
    /// which member an existing integer converts back to.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.Alamo), ResourceType = typeof(DisplayResources))]
    Alamo = 5,

    /// <summary>
    /// The Display key, BlackhawkDown, differs in case from the member name; nameof ties the key to
    /// a real DisplayResources property, checked at compile time.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.BlackhawkDown), ResourceType = typeof(DisplayResources))]
    BlackHawkDown = 6,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Borg), ResourceType = typeof(DisplayResources))]
    Borg = 7,

    [Tactical]
    [Display(Name = nameof(DisplayResources.DomesticThreat), ResourceType = typeof(DisplayResources))]
    DomesticThreat = 8,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Domination), ResourceType = typeof(DisplayResources))]
    Domination = 9,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Elimination), ResourceType = typeof(DisplayResources))]
    Elimination = 10,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Espionage), ResourceType = typeof(DisplayResources))]
    Espionage = 11,

    [Tactical]
    [Display(Name = nameof(DisplayResources.HellsBells), ResourceType = typeof(DisplayResources))]
    HellsBells = 12,

    /// <summary>
    /// Infected is 13; the later Infection is a separate value, 64, not an alias.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.Infected), ResourceType = typeof(DisplayResources))]
    Infected = 13,

    [Tactical]
    [Display(Name = nameof(DisplayResources.JailBreak), ResourceType = typeof(DisplayResources))]
    JailBreak = 14,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.JudgeDredd), ResourceType = typeof(DisplayResources))]
    JudgeDredd = 15,

    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Juggernaut), ResourceType = typeof(DisplayResources))]
    Juggernaut = 16,

    /// <summary>
    /// Medics is 17; Medic, MedicMastery, MedicsOverall and MissionMedic below are distinct values
    /// 77, 78, 79 and 86.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.Medics), ResourceType = typeof(DisplayResources))]
    Medics = 17,

    [Tactical]
    [Display(Name = nameof(DisplayResources.MilitaryIntel), ResourceType = typeof(DisplayResources))]
    MilitaryIntel = 18,

    /// <summary>
    /// MissingHomework, SchoolBell, HungerGames and TeamCombat carry only DraveZo.
    /// </summary>
    [DraveZo]
    [Display(Name = nameof(DisplayResources.MissingHomework), ResourceType = typeof(DisplayResources))]
    MissingHomework = 19,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Reaper), ResourceType = typeof(DisplayResources))]
    Reaper = 20,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Recon), ResourceType = typeof(DisplayResources))]
    Recon = 21,

    [Tactical]
    [Display(Name = nameof(DisplayResources.SafeCracker), ResourceType = typeof(DisplayResources))]
    SafeCracker = 22,

    [DraveZo]
    [Display(Name = nameof(DisplayResources.SchoolBell), ResourceType = typeof(DisplayResources))]
    SchoolBell = 23,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Sniper), ResourceType = typeof(DisplayResources))]
    Sniper = 24,

    [Tactical]
    [Display(Name = nameof(DisplayResources.SupplyGrab), ResourceType = typeof(DisplayResources))]
    SupplyGrab = 25,

    [DraveZo]
    [Display(Name = nameof(DisplayResources.HungerGames), ResourceType = typeof(DisplayResources))]
    HungerGames = 26,

    /// <summary>
    /// Swat is the last member carrying both Tactical and DraveZo.
    /// </summary>
    [Tactical]
    [DraveZo]
    [Display(Name = nameof(DisplayResources.Swat), ResourceType = typeof(DisplayResources))]
    Swat = 27,

    [DraveZo]
    [Display(Name = nameof(DisplayResources.TeamCombat), ResourceType = typeof(DisplayResources))]
    TeamCombat = 28,

    /// <summary>
    /// The member is TeamDeathMatch while its Display key is TeamDeathmatch; the alias
    /// TeamDeathmatch below also names value 29.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.TeamDeathmatch), ResourceType = typeof(DisplayResources))]
    TeamDeathMatch = 29,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Terminator), ResourceType = typeof(DisplayResources))]
    Terminator = 30,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Ubl), ResourceType = typeof(DisplayResources))]
    Ubl = 31,

    [Tactical]
    [Display(Name = nameof(DisplayResources.WhackAMole), ResourceType = typeof(DisplayResources))]
    WhackAMole = 32,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Platoon), ResourceType = typeof(DisplayResources))]
    Platoon = 33,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Rush), ResourceType = typeof(DisplayResources))]
    Rush = 34,

    [Tactical]
    [Display(Name = nameof(DisplayResources.Hacker), ResourceType = typeof(DisplayResources))]
    Hacker = 35,

    /// <summary>
    /// EndOfDays, 36, is the last member with markers and a Display name; code reading the
    /// DisplayAttribute of any later member gets null.
    /// </summary>
    [Tactical]
    [Display(Name = nameof(DisplayResources.EndOfDays), ResourceType = typeof(DisplayResources))]
    EndOfDays = 36,

        // Members the other parts use; numbers after those already given.
        AlamoMastery = 37,
        /// <summary>
        /// Beginner 38, High 61 and Intermediate 65 show that these numbers follow alphabetical
        /// order, not rank or grouping.
        /// </summary>
        Beginner = 38,
        BlackHawkMastery = 39,
        /// <summary>
        /// Alias of BlackHawkDown: parsing either name gives 6, but turning 6 back into a name may
        /// return either spelling.
        /// </summary>
        BlackhawkDown = BlackHawkDown,
        BombsAway = 40,
        Bookworm = 41,
        Challenge = 42,
        Challenges = 43,
        Chasing = 44,
        ClassicMode = 45,
        Coop = 46,
        Corporate = 47,
        /// <summary>
        /// DomesticThreatGameAchievements and DominationGameAchievements are new values, 48 and 50,
        /// unrelated to DomesticThreat 8 and Domination 9.
        /// </summary>
        DomesticThreatGameAchievements = 48,
        DomesticThreatMastery = 49,
        DominationGameAchievements = 50,
        DominationMaster = 51,
        Eccentric = 52,
        EliminationMastery = 53,
        EspionageMastery = 54,
        Event = 55,
        Frosty = 56,
        Game = 57,
        GameModeMission = 58,
        GeneralAndFoundational = 59,
        Halloween = 60,
        High = 61,
        Holiday = 62,
        Holidays = 63,
        Infection = 64,
        Intermediate = 65,
        JudgeDreddMastery = 66,
        JuggernautMastery = 67,
        MasterBorg = 68,
        MasterHungerGames = 69,
        MasterSupplyGrab = 70,
        MasterSwat = 71,
        MasterTeamDeathmatch = 72,
        MasterUbl = 73,
        MatchModeReapers = 74,
        MatchModeRecon = 75,
        MatchModeRush = 76,
        Medic = 77,
        MedicMastery = 78,
        MedicsOverall = 79,
        MilitaryIntelMastery = 80,
        /// <summary>
        /// MilitaryIntelligence (81) and MilitaryIntelMastery (80) are distinct from MilitaryIntel
        /// (18).
        /// </summary>
        MilitaryIntelligence = 81,
        MilitaryIntelligenceEliminator = 82,
        MilitaryIntelligenceOverall = 83,
        MissingHomeworkMastery = 84,
        MissingHomeworkOverall = 85,
        MissionMedic = 86,
        Personal = 87,
        PlatoonOverall = 88,
        ReaperMastery = 89,
        SafeCrackerMastery = 90,
        SchoolBells = 91,
        SchooledMode = 92,
        SinglePlayer = 93,
        Special = 94,
        SpecialEvents = 95,
        SupplyDrop = 96,
        TalroDor = 97,
        /// <summary>
        /// Alias of TeamDeathMatch, value 29, spelled with a lowercase m; the two names are
        /// distinct identifiers sharing one value.
        /// </summary>
        TeamDeathmatch = TeamDeathMatch,
        Wam = 98,
        WorldLeague = 99,
        /// <summary>
        /// ZombieMode, 100, is the highest value, so a new member leaves existing numbers intact by
        /// taking 101 or above.
        /// </summary>
        ZombieMode = 100,
    }
