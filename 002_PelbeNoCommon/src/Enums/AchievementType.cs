/*
 * Assigns a fixed integer code to each achievement and, for most codes from 0 to 476, attaches a
 * localized title through a DisplayAttribute whose Name is the nameof a DisplayResources member.
 * Code that reads the attribute, for example through DisplayAttribute.GetName, gets the text of
 * that resource property. Several codes can therefore show one title when they cite the same key.
 * The #region blocks only organise the source: each value comes from its explicit number, not its
 * position. Members from 477 on carry no attribute, so the enum offers only their names as text.
 */
using System.Security.Cryptography.X509Certificates;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// No underlying type is given, so it is int. Values reach 916, above the byte range, so
    /// narrowing the enum to byte would not compile. Every member has an explicit number, so moving
    /// members around leaves their values unchanged. Changing a number changes which member an
    /// integer already saved or sent elsewhere maps back to.
    /// </summary>
    public enum AchievementType
    {
        #region Combat General
        /// <summary>
        /// Zero is the default for this enum, so an unassigned AchievementType field or a
        /// default(AchievementType) reads as MasterTalroDor rather than as "no award".
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterTalroDorTitle), ResourceType = typeof(Languages.DisplayResources))]
        MasterTalroDor = 0,

        /// <summary>
        /// DisplayAttribute.Name returns the stored key text, here "GeneralJoinTheRanksTitle".
        /// Because ResourceType is set, GetName instead reads the static DisplayResources property
        /// of that name and returns its value. Display code must call GetName rather than read Name
        /// to get the title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralJoinTheRanksTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralJoinTheRanks = 1,

        /// <summary>
        /// nameof is resolved at compile time. Renaming or deleting GeneralArmyOfOneTitle in
        /// DisplayResources therefore breaks the build on this line, instead of leaving a broken
        /// lookup to be found at run time.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralArmyOfOneTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralArmyOfOne = 2,

        /// <summary>
        /// A title that differs from the member name is normal in this enum. ToString on value 3
        /// gives "GeneralSafetyInNumbers", not the resource text, so only code that reads the
        /// attribute shows the title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSafetyInNumbersTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSafetyInNumbers = 3,

        /// <summary>
        /// GeneralTheWalkingDead and GeneralShocked carry no DisplayAttribute, unlike the members
        /// around them. Reflection finds none on these two fields, so display code has to handle a
        /// null attribute for values 4 and 5.
        /// </summary>
        GeneralTheWalkingDead = 4,

        GeneralShocked = 5,

        /// <summary>
        /// Levels 10 to 50 take values 6 to 10, in steps of one rather than ten. The level lives
        /// only in the name, so no threshold can be computed from the value: GeneralLevel30 is 8,
        /// not 30.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLevel10Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel10 = 6,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLevel20Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel20 = 7,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLevel30Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel30 = 8,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLevel40Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel40 = 9,

        /// <summary>
        /// The five level keys are reused by GeneralLevel10DraveZo to GeneralLevel50DraveZo at 175
        /// to 179. Value 10 and value 179 therefore both resolve to the GeneralLevel50Title text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLevel50Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel50 = 10,

        /// <summary>
        /// The kill milestones 100, 500, 1000, 2500, 5000 and 10000 take values 11 to 16, one apart
        /// despite the uneven thresholds. GeneralKill2500 is 14, so no arithmetic on the value
        /// yields the kill count.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralKill100Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralKill100 = 11,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralKill500Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralKill500 = 12,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralKill1000Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralKill1000 = 13,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralKill2500Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralKill2500 = 14,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralKill5000Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralKill5000 = 15,

        /// <summary>
        /// No value outside 11 to 16 cites a GeneralKill key. The titled DraveZo milestones use
        /// separate GeneralTag keys, so GeneralKill10000 shares its title with no other value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralKill10000Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralKill10000 = 16,

        /// <summary>
        /// GeneralInternetMasterDraveZo at 186 cites the same key. Editing the
        /// GeneralInternetMasterTitle resource changes the title shown for both 17 and 186.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralInternetMasterTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralInternetMaster = 17,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralDiscountDoubleCheckTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralDiscountDoubleCheck = 18,

        /// <summary>
        /// GeneralDiscountDoubleCheck and GeneralLikeABoss share their keys with 187 and 188.
        /// DiscountDoubleCheck at 620 is a separate member with no attribute, so parsing that
        /// shorter name gives 620 and no title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLikeABossTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLikeABoss = 19,

        /// <summary>
        /// No member in the DraveZo range cites GeneralAllDayLongTitle. AllDayLong at 480 is a
        /// different, untitled member.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralAllDayLongTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralAllDayLong = 20,

        /// <summary>
        /// The DraveZo copy of value 21 is 192. The copies of the general awards are not a fixed
        /// offset away: 17 to 19 map to 186 to 188, a gap of 169, while GeneralJoinTheRanks (1)
        /// maps to 189, a gap of 188. A twin has to be found by its key, not by adding a constant.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralImStayingAliveTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralImStayingAlive = 21,

        /// <summary>
        /// The seasonal awards, 22 to 25, each have a DraveZo twin further down, 193 to 196,
        /// which shares the same title key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralWinterIsComingTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralWinterIsComing = 22,

        /// <summary>
        /// The seasonal copies do keep one gap: 22 + 171 = 193, and so on through 25 to 196. The
        /// same 171 also fits GeneralImStayingAlive (21 to 192), but no other general award.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSpringFlingTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSpringFling = 23,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLicenseToChillTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLicenseToChill = 24,

        /// <summary>
        /// DogDaysOfSummer (621), GeneralDogDaysOfSummerTag (677) and PulseDogDaysOfSummer (827)
        /// are further untitled members. Only 25 and 196 resolve to GeneralDogDaysOfSummerTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralDogDaysOfSummerTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralDogDaysOfSummer = 25,

        /// <summary>
        /// Neither marathon key is cited again anywhere in the enum, so 26 and 27 each hold their
        /// title alone. The Master award comes first, so sorting by value lists it ahead of
        /// GeneralMarathonMan.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralMarathonManMasterTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMarathonManMaster = 26,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralMarathonManTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMarathonMan = 27,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSayMyNameTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSayMyName = 28,

        /// <summary>
        /// GrimReaper at 707 has the same words but neither the value nor the attribute. Enum.Parse
        /// of "GrimReaper" returns 707, never 29.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralGrimReaperTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralGrimReaper = 29,

        /// <summary>
        /// Value 30 closes the first General region. Later general awards, such as
        /// GeneralZombieHunter (126), GeneralLucky (152) and the holiday awards from 163, lie
        /// outside it, so the region is not a test for the General group.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSharpshooterTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSharpshooter = 30,
        #endregion
        #region Team Deathmatch

        /// <summary>
        /// Each game-mode region holds Veteran, Mvp, Master and Victory plus mode-specific awards,
        /// but the order varies by mode. Team Deathmatch has Veteran at 31 and Master at 36, while
        /// Black Hawk Down has Master at 65 and Veteran at 72. One award cannot be found from
        /// another by a fixed offset.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TeamDeathmatchVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchVeteran = 31,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TeamDeathmatchMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchMvp = 32,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TeamDeathmatchWeHadItAllAlongTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchWeHadItAllAlong = 33,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TeamDeathmatchWatchAndLearnTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchWatchAndLearn = 34,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TeamDeathmatchWoooTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchWooo = 35,

        /// <summary>
        /// The key puts Master first (MasterTeamDeathmatchTitle), while the member puts it last. No
        /// member is named MasterTeamDeathmatch, so Enum.Parse of the key without Title throws, and
        /// MasterTeamDm at 779 is an unrelated, untitled member.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterTeamDeathmatchTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchMaster = 36,

        /// <summary>
        /// TeamDeathmatchGetOnTheField, TeamDeathmatchMatchPlayed and TeamDeathmatchRespawn at 903
        /// to 905 carry the mode name only. They sit outside 31 to 37 and have no title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TeamDeathmatchVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        TeamDeathmatchVictory = 37,
        #endregion
        #region Safe Cracker

        /// <summary>
        /// Safe Cracker awards 38 to 44 have no copy in the DraveZo range. SafeCrackerActivated
        /// (858) and SafeCrackerMastery (859) are untitled, and SafeCrackerMastery parses to 859,
        /// not to SafeCrackerMaster at 43.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SafeCrackerVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerVeteran = 38,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SafeCrackerMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerMvp = 39,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SafeCrackerFreakyFastTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerFreakyFast = 40,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SafeCrackerFinalCountdownTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerFinalCountdown = 41,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SafeCrackerPacifistTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerPacifist = 42,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterSafeCrackerTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerMaster = 43,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SafeCrackerVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        SafeCrackerVictory = 44,
        #endregion
        #region Hells Bells

        /// <summary>
        /// Hells Bells 45 to 51 line up by name suffix with the SchoolBell DraveZo members 216 to
        /// 222, each 171 higher. For example, HellsBellsLetItRing is 47 and
        /// SchoolBellLetItRingDraveZo is 218.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.HellsBellsVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsVeteran = 45,

        /// <summary>
        /// Value 46 has a second name, HellsBellsMVP, declared near the end, and both names parse
        /// to 46. With two names on one value, which name Enum.ToString or Enum.GetName returns for
        /// 46 is not guaranteed. A display path that turns the value into a name and then looks up
        /// that field's attribute may land on the field that has none.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.HellsBellsMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsMvp = 46,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.HellsBellsLetItRingTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsLetItRing = 47,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.HellsBellsSavedByTheBellTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsSavedByTheBell = 48,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.HellsBellsBringTheRainTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsBringTheRain = 49,

        /// <summary>
        /// HellsBellsMasterCorporate (713) and SchoolBellMaster (862) also end in Master but are
        /// separate, untitled values. MasterHellsBellsTitle is reached only from 50.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterHellsBellsTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsMaster = 50,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.HellsBellsVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        HellsBellsVictory = 51,
        #endregion
        #region Domination

        /// <summary>
        /// Domination 52 to 57 repeat at 237 to 242 with the same keys in the same order, each 185
        /// higher. For example, DominationMvp 53 pairs with DominationMvpDraveZo 238.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DominationVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationVeteran = 52,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DominationMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationMvp = 53,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DominationDominateThisTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationDominateThis = 54,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DominationTotalDominationTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationTotalDomination = 55,

        /// <summary>
        /// The Domination names at 624 to 633 and MultiplayerDomination at 804 to 808 are not
        /// linked to 52 to 57 by value or key. None of them carries a title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterDominationTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationMaster = 56,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DominationVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationVictory = 57,
        #endregion
        #region Judge Dredd

        /// <summary>
        /// Judge Dredd 58 to 64 repeat at 230 to 236 with identical keys, each 172 higher. For
        /// example, JudgeDreddImTheLaw 61 pairs with 233.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JudgeDreddVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddVeteran = 58,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JudgeDreddMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddMvp = 59,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JudgeDreddJudgeJuryExeTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddJudgeJuryExe = 60,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JudgeDreddImTheLawTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddImTheLaw = 61,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JudgeDreddPrepareToBeJudgedTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddPrepareToBeJudged = 62,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterJudgeDreddTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddMaster = 63,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JudgeDreddVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddVictory = 64,
        #endregion
        #region Black Hawk Down

        /// <summary>
        /// Black Hawk Down lists Master first at 65 and Veteran last at 72, and its Victory is not
        /// in this region but at 115. A range check of 65 to 72 misses the Victory award.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterBlackHawkDownTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownMaster = 65,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownMvp = 66,

        /// <summary>
        /// The key is BlackHawkDownStrategicSynergyTitle. The member whose name equals that key
        /// without Title is BlackHawkDownStrategicSynergy at 485, which has no attribute. Parsing a
        /// name derived from the key therefore returns 485 rather than 67.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownStrategicSynergyTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownStategicSynergy = 67,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownStayFrostyTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownStayFrosty = 68,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownImOnSeventeenTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownImOnSeventeen = 69,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownThisIsMySafetyTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownThisIsMySafety = 70,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownNoOneLeftBehindTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownNoOneLeftBehind = 71,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownVeteran = 72,
        #endregion
        #region Juggernaut

        /// <summary>
        /// Juggernaut 73 to 78 map to 249 to 254 in the same order with the same keys, each 176
        /// higher. JuggernautMvpAdvanced and its neighbours at 759 to 762 are separate, untitled
        /// values.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterJuggernautTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautMaster = 73,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JuggernautVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautVeteran = 74,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JuggernautMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautMvp = 75,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JuggernautVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautVictory = 76,

        /// <summary>
        /// The Unmasked and ZergRush suffixes also appear under HumanityLethal (725, 728) and
        /// RoboticsSabotage (852, 855). Only 77 and 253 resolve to JuggernautUnmaskedTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JuggernautUnmaskedTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautUnmasked = 77,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JuggernautZergRushTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautZergRush = 78,
        #endregion
        #region Domestic Threat

        /// <summary>
        /// Domestic Threat has no copy in the DraveZo range, and its Victory sits after the SWAT
        /// region at 116. DomesticThreatMastery (622) and DomesticThreatTactical (623) are
        /// untitled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterDomesticThreatTitle), ResourceType = typeof(Languages.DisplayResources))]
        DomesticThreatMaster = 79,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DomesticThreatVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        DomesticThreatVeteran = 80,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DomesticThreatMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        DomesticThreatMvp = 81,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DomesticThreatDefusedTitle), ResourceType = typeof(Languages.DisplayResources))]
        DomesticThreatDefused = 82,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DomesticThreatBoomTitle), ResourceType = typeof(Languages.DisplayResources))]
        DomesticThreatBoom = 83,
        #endregion
        #region UBL

        /// <summary>
        /// The key MasterUblTitle without Title gives MasterUbl, an untitled member at 780. The
        /// titled value is 84. UBL's Mvp is 117, outside this region, and no UBL award has a
        /// DraveZo copy.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterUblTitle), ResourceType = typeof(Languages.DisplayResources))]
        UblMaster = 84,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.UblVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        UblVeteran = 85,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.UblVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        UblVictory = 86,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.UblSecretShooterTitle), ResourceType = typeof(Languages.DisplayResources))]
        UblSecretShooter = 87,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.UblStrongOppositionTitle), ResourceType = typeof(Languages.DisplayResources))]
        UblStrongOpposition = 88,
        #endregion
        #region Supply Grab

        /// <summary>
        /// The SupplyGrab copies at 270 to 275 do not reuse these keys; they cite HungerGames keys.
        /// Value 270 shows MasterHungerGamesTitle while 89 shows MasterSupplyGrabTitle, so the two
        /// can show different text. MasterSupplyGrab at 776 is an untitled member.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterSupplyGrabTitle), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabMaster = 89,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SupplyGrabVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabVeteran = 90,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SupplyGrabVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabVictory = 91,

        /// <summary>
        /// SupplyGrabQuickSupply (92) and HungerGamesQuickSupply (732) are distinct values. The
        /// HungerGamesQuickSupplyTitle key is cited only by 273.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SupplyGrabQuickSupplyTitle), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabQuickSupply = 92,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SupplyGrabSlowAndSteadyTitle), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabSlowAndSteady = 93,
        #endregion
        #region Elimination

        /// <summary>
        /// Elimination 94 to 98 plus EliminationMvp at 119 map to 243 to 248. The copies sit
        /// together even though 119 is far from 94, so 248 is the copy of EliminationMvp.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterEliminationTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationMaster = 94,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EliminationVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationVeteran = 95,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EliminationVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationVictory = 96,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EliminationSoleSurvivorTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationSoleSurvivor = 97,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EliminationFullOnAssaultTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationFullOnAssault = 98,
        #endregion
        #region Medics

        /// <summary>
        /// No Medic award has a DraveZo copy. Some keys say Medics: MedicsVeteranTitle and
        /// MedicsVictoryTitle. MedicsVeteran (785) and MedicsVictory (786) exist as untitled
        /// members, so names derived from those keys parse to 785 or 786 instead of 100 or 101.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterMedicsTitle), ResourceType = typeof(Languages.DisplayResources))]
        MedicMaster = 99,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MedicsVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        MedicVeteran = 100,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MedicsVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        MedicVictory = 101,

        /// <summary>
        /// The key is MedicCorpsemanUpTitle. MedicCorpsemanUp is another member at 782 with no
        /// attribute, so the name derived from the key parses to 782, not 102.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MedicCorpsemanUpTitle), ResourceType = typeof(Languages.DisplayResources))]
        MedicCorpsmanUp = 102,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MedicMeetTheMedicTitle), ResourceType = typeof(Languages.DisplayResources))]
        MedicMeetTheMedic = 103,
        #endregion
        #region Military Intel

        /// <summary>
        /// Military Intel 104 to 108 and MilitaryIntelMvp at 121 have copies at 276 to 281 under
        /// MissingHomework keys, not these keys. Value 276 shows MasterMissingHomeworkTitle where
        /// 104 shows MasterMilitaryIntelTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterMilitaryIntelTitle), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelMaster = 104,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MilitaryIntelVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelVeteran = 105,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MilitaryIntelVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelVictory = 106,

        /// <summary>
        /// The same award name appears with Homework, Mi, Mih and MilitaryIntelligence prefixes at
        /// 720, 789, 794 and 799. None of those is titled, and only 107 cites
        /// MilitaryIntelOneLifeToLiveTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MilitaryIntelOneLifeToLiveTitle), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelOneLifeToLive = 107,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MilitaryIntelEliminatorTitle), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelEliminator = 108,
        #endregion
        #region SWAT

        /// <summary>
        /// SWAT 109 to 113 plus SwatMvp (122) repeat at 255 to 260 with identical keys. MasterSwat
        /// at 777 matches the key MasterSwatTitle without Title but is untitled, so a lookup by
        /// name built from the key lands on 777.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterSwatTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatMaster = 109,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SwatVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatVeteran = 110,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SwatVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatVictory = 111,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SwatAskQuestionsLaterTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatAskQuestionsLater = 112,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SwatThugLifeTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatThugLife = 113,

        /// <summary>
        /// This member sits in the SWAT region but cites GeneralAssassinTitle. The member named
        /// GeneralAssassin is 666 and untitled, so Enum.Parse("GeneralAssassin") returns 666, not
        /// 114. Ignoring case does not help, because the names differ in letters, not in case.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralAssassinTitle), ResourceType = typeof(Languages.DisplayResources))]
        GenearlAssassin = 114,
        #endregion

        /// <summary>
        /// Values 115 to 122 hold the Victory or Mvp awards that their mode regions do not contain.
        /// They are the Black Hawk Down and Domestic Threat Victory awards, then the Mvp awards of
        /// UBL, Supply Grab, Elimination, Medics, Military Intel and SWAT.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BlackHawkDownVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        BlackHawkDownVictory = 115,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.DomesticThreatVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        DomesticThreatVictory = 116,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.UblMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        UblMvp = 117,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SupplyGrabMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabMvp = 118,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EliminationMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationMvp = 119,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MedicMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        MedicMvp = 120,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MilitaryIntelMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelMvp = 121,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.SwatMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatMvp = 122,

        /// <summary>
        /// Numbers 123, 124 and 125 are not assigned. Casting one of them to AchievementType gives
        /// a value that Enum.IsDefined reports as false and that ToString prints as digits, for
        /// example "124". No attribute exists for it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralZombieHunterTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralZombieHunter = 126,

        /// <summary>
        /// The DraveZo copy of this award is 206. BeMyValentine (483), GeneralBeMyValentineTag
        /// (667) and PulseBeMyValentine (826) are further untitled members.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralBeMyValentineTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralBeMyValentine = 127,

        #region Espionage

        /// <summary>
        /// Espionage 128 to 134 map to 223 to 229 in the same order, each 95 higher. The keys are
        /// identical apart from the Undying pair already described.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EspionageVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageVeteran = 128,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EspionageMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageMvp = 129,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EspionageVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageVictory = 130,

        /// <summary>
        /// The DraveZo twin of this award, 226, uses EspionageIronManTitle rather than
        /// EspionageUndyingTitle, so the two titles can differ.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EspionageUndyingTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageUndying = 131,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EspionageEfficiencyTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageEfficiency = 132,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterEspionageTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageMaster = 133,

        /// <summary>
        /// EspionageSwiftMomentumTactical (657) and MultiplayerEspionageSwiftMomentum (818) reuse
        /// these words but not the value. Only 134 and 229 cite EspionageSwiftMomentumTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EspionageSwiftMomentumTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageSwiftMomentum = 134,
        #endregion

        #region Borg

        /// <summary>
        /// Borg 135 to 143 are in alphabetical order by suffix, so Master and Mvp fall between
        /// Assimilation and NotToday. They repeat at 261 to 269 with the same keys, each 126
        /// higher.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgAssimilationTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgAssimilation = 135,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterBorgTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgMaster = 136,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgMvp = 137,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgNotTodayTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgNotToday = 138,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgResistanceIsFutileTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgResistanceIsFutile = 139,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgTheCollectiveTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgTheCollective = 140,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgVeteran = 141,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgVictory = 142,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.BorgWeAreTheBorgTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgWeAreTheBorg = 143,
        #endregion

        #region Reaper
        /// <summary>
        /// Reaper awards 144 to 151 are also alphabetical by suffix, so ReaperMaster (146) and
        /// ReaperMvp (147) sit between Famine and Pestilence. None of them has a DraveZo copy.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperDeathTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperDeath = 144,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperFamineTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperFamine = 145,

        /// <summary>
        /// MasterReaper at 775 is the key name without Title and is untitled. ReaperPlague (847) is
        /// likewise separate from ReaperPestilence (148).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterReaperTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperMaster = 146,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperMvp = 147,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperPestilenceTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperPestilence = 148,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperVeteran = 149,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperVictory = 150,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ReaperWarTitle), ResourceType = typeof(Languages.DisplayResources))]
        ReaperWar = 151,
        #endregion


        #region Alamo
        /// <summary>
        /// GeneralLucky is a general award despite sitting in the Alamo region, and its copy is
        /// 205. Number 153 is unassigned, so the Alamo awards start at 154, and Enum.IsDefined
        /// reports false for 153.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLuckyTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLucky = 152,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoMvp = 154,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoDavyCrockettTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoDavyCrockett = 155,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoLoneStarTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoLoneStar = 156,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoRememberTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoRemember = 157,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoSamHoustonTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoSamHouston = 158,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoSantaAnnaTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoSantaAnna = 159,

        /// <summary>
        /// Alamo (477) and AlamoMastery (479) are untitled members of their own. Only 160 resolves
        /// to MasterAlamoTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterAlamoTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoMaster = 160,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoVeteran = 161,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.AlamoVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        AlamoVictory = 162,
        #endregion

        /// <summary>
        /// Values 163 to 172 are general awards outside any region. Values 163 and 164 have no
        /// DraveZo copy, while 165 to 172 map to 197 to 204, each 32 higher.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralCockYourGlockTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralCockYourGlock = 163,

        /// <summary>
        /// GeneralTheShocker (164) is titled while GeneralShocked (5) is not. They are distinct
        /// values with no shared key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralTheShockerTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTheShocker = 164,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralToDyeForTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralToDyeFor = 165,

        /// <summary>
        /// IndependenceDay (741), GeneralIndependenceDayTag (682) and PulseIndependenceDay (833)
        /// carry the same words without a title. Only 166 and 198 resolve to
        /// GeneralIndependenceDayTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralIndependenceDayTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralIndependenceDay = 166,

        /// <summary>
        /// The extra parentheses around nameof change nothing: the argument is still the constant
        /// "GeneralFathersDayTitle", so both attribute styles in this enum behave the same.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralFathersDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralFathersDay = 167,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralMothersDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMothersDay = 168,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralThanksgivingTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralThanksgiving = 169,

        /// <summary>
        /// GeneralChristmasTactical, GeneralChristmasTag and GeneralChristmasVirtual at 668 to 670
        /// are untitled. Only 170 and 202 cite GeneralChristmasTitle.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralChristmasTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralChristmas = 170,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralHalloweenTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralHalloween = 171,

        /// <summary>
        /// Value 172 closes the holiday awards. The next value, 173, opens the DraveZo region, so
        /// anything added to this group needs a number above 476 to avoid a clash.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralMemorialDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMemorialDay = 172,

        #region DraveZo

        /// <summary>
        /// The DraveZo region, 173 to 282, mostly repeats earlier awards as separate members.
        /// Each copy points at the same or an equivalent title key, so its display title matches
        /// the original's.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSolrotraTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSolrotra = 173,

        /// <summary>
        /// CampaignMadison shares CampaignMadisonTitle with CampaignMadisonDraveZo at 215, 41
        /// apart. These copies are not adjacent, so a base-plus-one rule would wrongly pair 174
        /// with GeneralLevel10DraveZo at 175.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignMadisonTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignMadison = 174,

        /// <summary>
        /// Value 175 displays the GeneralLevel10Title text, the same as value 6. Only the number
        /// tells them apart, so code that groups awards by title merges them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLevel10Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel10DraveZo = 175,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLevel20Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel20DraveZo = 176,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLevel30Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel30DraveZo = 177,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLevel40Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel40DraveZo = 178,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLevel50Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLevel50DraveZo = 179,

        /// <summary>
        /// The DraveZo milestone set uses Tag keys (100 to 10000) where the base set uses Kill
        /// keys. Their titles come from different resources even though the thresholds match.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralTag100Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTag100DraveZo = 180,

        /// <summary>
        /// The keys GeneralTag100Title to GeneralTag10000Title are cited only by 180 to 185. The
        /// untitled GeneralTag100 to GeneralTag5000 at 688 to 693 and Tag500 to Tag10000 at 888 to
        /// 892 do not resolve to them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralTag500Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTag500DraveZo = 181,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralTag1000Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTag1000DraveZo = 182,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralTag2500Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTag2500DraveZo = 183,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralTag5000Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTag5000DraveZo = 184,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralTag10000Title)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTag10000DraveZo = 185,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralInternetMasterTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralInternetMasterDraveZo = 186,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralDiscountDoubleCheckTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralDiscountDoubleCheckDraveZo = 187,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLikeABossTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLikeABossDraveZo = 188,

        /// <summary>
        /// Values 189 to 191 copy values 1 to 3, placed after the InternetMaster group.
        /// JoinTheRanks (743), GeneralJoinTheRanksTag (683) and PulseJoinTheRanks (834) are
        /// untitled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralJoinTheRanksTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralJoinTheRanksDraveZo = 189,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralArmyOfOneTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralArmyOfOneDraveZo = 190,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralSafetyInNumbersTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSafetyInNumbersDraveZo = 191,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralImStayingAliveTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralImStayingAliveDraveZo = 192,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralWinterIsComingTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralWinterIsComingDraveZo = 193,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralSpringFlingTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSpringFlingDraveZo = 194,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralLicenseToChillTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLicenseToChillDraveZo = 195,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralDogDaysOfSummerTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralDogDaysOfSummerDraveZo = 196,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralToDyeForTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralToDyeForDraveZo = 197,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralIndependenceDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralIndependenceDayDraveZo = 198,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralFathersDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralFathersDayDraveZo = 199,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralMothersDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMothersDayDraveZo = 200,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralThanksgivingTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralThanksgivingDraveZo = 201,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralChristmasTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralChristmasDraveZo = 202,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralHalloweenTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralHalloweenDraveZo = 203,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralMemorialDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMemorialDayDraveZo = 204,

        /// <summary>
        /// Value 205 copies 152 and 206 copies 127. Neither follows the gap of 32 used by the
        /// holiday copies just above: 152 + 53 = 205 and 127 + 79 = 206.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralLuckyTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralLuckyDraveZo = 205,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.GeneralBeMyValentineTitle)), ResourceType = typeof(Languages.DisplayResources))]
        GeneralBeMyValentineDraveZo = 206,

        /// <summary>
        /// The DraveZo team awards use TeamCombat keys rather than the TeamDeathmatch keys used
        /// by 31 to 37. Their titles are separate resources.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.TeamCombatVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatVeteranDraveZo = 207,

        /// <summary>
        /// TeamCombatMvp (896), TeamCombatVeteran (898) and TeamCombatVictory (899) carry the names
        /// in these keys without Title, but not these values, and they have no attribute.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.TeamCombatMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatMvpDraveZo = 208,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.TeamCombatWeHadItAllAlongTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatWeHadItAllAlongDraveZo = 209,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.TeamCombatWatchAndLearnTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatWatchAndLearnDraveZo = 210,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.TeamCombatWoooTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatWoooDraveZo = 211,

        /// <summary>
        /// The key MasterTeamCombatTitle puts Master first, as MasterTeamDeathmatchTitle does at
        /// 36. No member is named MasterTeamCombat, so Enum.Parse of the key without Title throws.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterTeamCombatTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatMasterDraveZo = 212,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.TeamCombatVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        TeamCombatVictoryDraveZo = 213,

        /// <summary>
        /// This member shares CampaignSolrotraTitle with CampaignSolrotra (173); only the number
        /// distinguishes them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSolrotraTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSolrotraDraveZo = 214,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignMadisonTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignMadisonDraveZo = 215,

        /// <summary>
        /// The DraveZo entries 216 to 222 use SchoolBell keys rather than the HellsBells keys of
        /// 45 to 51, so their titles come from separate resources.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SchoolBellVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellVeteranDraveZo = 216,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SchoolBellMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellMvpDraveZo = 217,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SchoolBellLetItRingTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellLetItRingDraveZo = 218,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SchoolBellSavedByTheBellTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellSavedByTheBellDraveZo = 219,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SchoolBellBringTheRainTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellBringTheRainDraveZo = 220,

        /// <summary>
        /// The key is MasterSchoolBellTitle, with Master first. SchoolBellMaster (862) and
        /// SchoolBellMastery (863) are untitled members, separate from 221.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterSchoolBellTitle), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellMasterDraveZo = 221,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SchoolBellVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SchoolBellVictoryDraveZo = 222,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EspionageVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EspionageVeteranDraveZo = 223,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EspionageMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EspionageMvpDraveZo = 224,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EspionageVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EspionageVictoryDraveZo = 225,

        /// <summary>
        /// EspionageIronMan at 654 is an untitled member. The EspionageIronManTitle key is reached
        /// only through 226.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EspionageIronManTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EspionageIronManDraveZo = 226,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EspionageEfficiencyTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EspionageEfficiencyDraveZo = 227,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterEspionageTitle), ResourceType = typeof(Languages.DisplayResources))]
        EspionageMasterDraveZo = 228,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EspionageSwiftMomentumTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EspionageSwiftMomentumDraveZo = 229,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JudgeDreddVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddVeteranDraveZo = 230,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JudgeDreddMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddMvpDraveZo = 231,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JudgeDreddJudgeJuryExeTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddJudgeJuryExeDraveZo = 232,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JudgeDreddImTheLawTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddImTheLawDraveZo = 233,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JudgeDreddPrepareToBeJudgedTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddPrepareToBeJudgedDraveZo = 234,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterJudgeDreddTitle), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddMasterDraveZo = 235,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JudgeDreddVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JudgeDreddVictoryDraveZo = 236,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.DominationVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        DominationVeteranDraveZo = 237,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.DominationMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        DominationMvpDraveZo = 238,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.DominationDominateThisTitle)), ResourceType = typeof(Languages.DisplayResources))]
        DominationDominateThisDraveZo = 239,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.DominationTotalDominationTitle)), ResourceType = typeof(Languages.DisplayResources))]
        DominationTotalDominationDraveZo = 240,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterDominationTitle), ResourceType = typeof(Languages.DisplayResources))]
        DominationMasterDraveZo = 241,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.DominationVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        DominationVictoryDraveZo = 242,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterEliminationTitle), ResourceType = typeof(Languages.DisplayResources))]
        EliminationMasterDraveZo = 243,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EliminationVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EliminationVeteranDraveZo = 244,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EliminationVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EliminationVictoryDraveZo = 245,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EliminationSoleSurvivorTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EliminationSoleSurvivorDraveZo = 246,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EliminationFullOnAssaultTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EliminationFullOnAssaultDraveZo = 247,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.EliminationMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        EliminationMvpDraveZo = 248,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterJuggernautTitle), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautMasterDraveZo = 249,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JuggernautVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautVeteranDraveZo = 250,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JuggernautMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautMvpDraveZo = 251,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JuggernautVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautVictoryDraveZo = 252,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JuggernautUnmaskedTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautUnmaskedDraveZo = 253,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.JuggernautZergRushTitle)), ResourceType = typeof(Languages.DisplayResources))]
        JuggernautZergRushDraveZo = 254,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterSwatTitle), ResourceType = typeof(Languages.DisplayResources))]
        SwatMasterDraveZo = 255,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SwatVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SwatVeteranDraveZo = 256,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SwatVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SwatVictoryDraveZo = 257,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SwatAskQuestionsLaterTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SwatAskQuestionsLaterDraveZo = 258,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SwatThugLifeTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SwatThugLifeDraveZo = 259,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SwatMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SwatMvpDraveZo = 260,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgAssimilationTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgAssimilationDraveZo = 261,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterBorgTitle), ResourceType = typeof(Languages.DisplayResources))]
        BorgMasterDraveZo = 262,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgMvpDraveZo = 263,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgNotTodayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgNotTodayDraveZo = 264,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgResistanceIsFutileTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgResistanceIsFutileDraveZo = 265,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgTheCollectiveTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgTheCollectiveDraveZo = 266,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgVeteranDraveZo = 267,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgVictoryDraveZo = 268,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.BorgWeAreTheBorgTitle)), ResourceType = typeof(Languages.DisplayResources))]
        BorgWeAreTheBorgDraveZo = 269,

        /// <summary>
        /// These names keep SupplyGrab while their keys say HungerGames, so a search by key text
        /// does not find them by name. HungerGamesMvp (731) and MasterHungerGames (770) are
        /// untitled members, unrelated to these by value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterHungerGamesTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabMasterDraveZo = 270,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.HungerGamesVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabVeteranDraveZo = 271,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.HungerGamesVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabVictoryDraveZo = 272,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.HungerGamesQuickSupplyTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabQuickSupplyDraveZo = 273,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.HungerGamesSlowAndSteadyTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabSlowAndSteadyDraveZo = 274,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.HungerGamesMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SupplyGrabMvpDraveZo = 275,

        /// <summary>
        /// These names keep MilitaryIntel while their keys say MissingHomework. HomeworkMastery
        /// (718) and MissingHomeworkOverall (803) are untitled and unrelated to these by value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterMissingHomeworkTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelMasterDraveZo = 276,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MissingHomeworkVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelVeteranDraveZo = 277,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MissingHomeworkVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelVictoryDraveZo = 278,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MissingHomeworkOneLifeToLiveTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelOneLifeToLiveDraveZo = 279,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MissingHomeworkEliminatorTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelEliminatorDraveZo = 280,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MissingHomeworkMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MilitaryIntelMvpDraveZo = 281,

        /// <summary>
        /// MasterDraveZo has no base-set counterpart. It closes the DraveZo block at 282.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterDraveZoTitle)), ResourceType = typeof(Languages.DisplayResources))]
        MasterDraveZo = 282,
        #endregion

        #region Whack A Mole

        /// <summary>
        /// WhackAMole (913), MasterWam (781) and PlayedGameWhackAMole (824) are untitled. Only 283
        /// to 290 carry Whack A Mole titles.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterWhackAmoleTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleMaster = 283,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleVeteran = 284,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleVictory = 285,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleMvp = 286,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleOutOfWhackTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleOutOfWhack = 287,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleMoleyMoleyMoleyTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleMoleyMoleyMoley = 288,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleHolyGuacaMoleyTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleHolyGuacaMoley = 289,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.WhackAMoleThwapTitle)), ResourceType = typeof(Languages.DisplayResources))]
        WhackAMoleThwap = 290,

        #endregion

        #region Recon

        /// <summary>
        /// Whack A Mole, Recon and Sniper each start with Master, Veteran, Victory and Mvp at
        /// offsets 0 to 3. SniperMvp is therefore 299 + 3 = 302, ReconMvp is 291 + 3 = 294, and
        /// none of the three has a DraveZo copy.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterReconTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconMaster = 291,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconVeteran = 292,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconVictory = 293,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconMvp = 294,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconMissionImpossibleTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconMissionImpossible = 295,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconDieAnotherDayTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconDieAnotherDay = 296,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconAllAboutThatBaseTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconAllAboutThatBase = 297,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.ReconSneakySneakTitle)), ResourceType = typeof(Languages.DisplayResources))]
        ReconSneakySneak = 298,
        #endregion


        #region Sniper

        /// <summary>
        /// Sniper (880) and SniperActivated (881) are untitled and unrelated to 299 by value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.MasterSniperTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperMaster = 299,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperVeteranTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperVeteran = 300,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperVictoryTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperVictory = 301,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperMvpTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperMvp = 302,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperEagleEyeTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperEagleEye = 303,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperOneShotOneKillTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperOneShotOneKill = 304,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperSittingDucksTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperSittingDucks = 305,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperBlindLuckTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperBlindLuck = 306,

        [System.ComponentModel.DataAnnotations.Display(Name = (nameof(Languages.DisplayResources.SniperRobbinHoodTitle)), ResourceType = typeof(Languages.DisplayResources))]
        SniperRobbinHood = 307,
        #endregion

        #region Campaign Achievements

        /// <summary>
        /// From here on, each campaign award is usually followed by its DraveZo twin at the next
        /// number, sharing one title key. Some campaigns, such as CampaignGroundZero (462), have no
        /// twin.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignAuroraTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignAurora = 308,

        /// <summary>
        /// From 308 to 337 each copy is its base plus one. For example, 310 is
        /// CampaignTalsaZoBordeaux and 311 its copy, so in this range an even value is a base award
        /// and the next odd value is its copy.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignAuroraTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignAuroraDraveZo = 309,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTalsaZoBordeauxTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTalsaZoBordeaux = 310,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTalsaZoBordeauxTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTalsaZoBordeauxDraveZo = 311,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSyriVoTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSyriVo = 312,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSyriVoTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSyriVoDraveZo = 313,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRallaNiaTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRallaNia = 314,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRallaNiaTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRallaNiaDraveZo = 315,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignMinneapolisTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignMinneapolis = 316,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignMinneapolisTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignMinneapolisDraveZo = 317,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBrateVioTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBrateVio = 318,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBrateVioTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBrateVioDraveZo = 319,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignZenriLixTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignZenriLix = 320,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignZenriLixTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignZenriLixDraveZo = 321,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignFenreLixTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignFenreLix = 322,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignFenreLixTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignFenreLixDraveZo = 323,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSellaVikTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSellaVik = 324,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSellaVikTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSellaVikDraveZo = 325,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignMelraRaTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignMelraRa = 326,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignMelraRaTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignMelraRaDraveZo = 327,
        /// <summary>
        /// The TalsaZo campaigns occupy three separate pairs, 310, 328 and 330 with their copies,
        /// with other campaigns between them. A shared name prefix does not mean adjacent values.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTalsaZoTarbesTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTalsaZoTarbes = 328,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTalsaZoTarbesTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTalsaZoTarbesDraveZo = 329,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTalsaZoToulouseTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTalsaZoToulouse = 330,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTalsaZoToulouseTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTalsaZoToulouseDraveZo = 331,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignEllaFenTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignEllaFen = 332,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignEllaFenTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignEllaFenDraveZo = 333,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRaldeLioTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRaldeLio = 334,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRaldeLioTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRaldeLioDraveZo = 335,

        /// <summary>
        /// A general award closes the campaign region with the same pairing, 336 and 337.
        /// GeneralScore1000000_NT (686) and GeneralCorporateScore1000000 (671) are untitled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralScore1000000Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralScore1000000 = 336,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralScore1000000Title), ResourceType = typeof(Languages.DisplayResources))]
        GeneralScore1000000DraveZo = 337,

        #endregion

        #region Terminator

        /// <summary>
        /// Terminator, Infected and Jail Break start with Master, Mvp, Veteran and Victory, an
        /// order that differs from Recon and Sniper. TerminatorMvp is 338 + 1 = 339, while
        /// SniperMvp is Master + 3.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterTerminatorTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorMaster = 338,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorMvp = 339,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorVeteran = 340,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorVictory = 341,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorIllBeBackTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorIllBeBack = 342,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorYoureTerminatedTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorYoureTerminated = 343,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorComeWithMeTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorComeWithMe = 344,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorJudgementDayTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorJudgementDay = 345,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorNoFateTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorNoFate = 346,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.TerminatorHastaLaVistaTitle), ResourceType = typeof(Languages.DisplayResources))]
        TerminatorHastaLaVista = 347,
        #endregion

        #region Infected

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterInfectedTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedMaster = 348,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedMvp = 349,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedVeteran = 350,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedVictory = 351,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedLoneSurvivorTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedLoneSurvivor = 352,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedDontOpenDeadInsideTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedDontOpenDeadInside = 353,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedTheEndIsNighTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedTheEndIsNigh = 354,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedMyBoomStickTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedMyBoomStick = 355,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedPatientZeroTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedPatientZero = 356,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.InfectedThisIsMyCrewTitle), ResourceType = typeof(Languages.DisplayResources))]
        InfectedThisIsMyCrew = 357,

        #endregion

        #region Jail Break

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterJailBreakTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakMaster = 358,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakMvp = 359,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakVeteran = 360,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakVictory = 361,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakHillTowerTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakHillTower = 362,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakBustedTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakBusted = 363,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakThrowTheSwitchTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakThrowTheSwitch = 364,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakWardenTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakWarden = 365,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakOnePhoneCallTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakOnePhoneCall = 366,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakShankerMcStabbinsTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakShankerMcStabbins = 367,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakTopBunkTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakTopBunk = 368,

        /// <summary>
        /// JailBreakPlayed at 742 is untitled. Only 358 to 369 carry Jail Break titles.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.JailBreakBrawlInTheYardTitle), ResourceType = typeof(Languages.DisplayResources))]
        JailBreakBrawlInTheYard = 369,

        #endregion

        #region Challenge

        /// <summary>
        /// The Challenge awards 370 to 388 have no Master, Veteran, Victory or Mvp member. All
        /// nineteen cite a key equal to their own name plus Title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeSmellsLikeVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeSmellsLikeVictory = 370,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeWhatIsYourProfessionTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeWhatIsYourProfession = 371,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeIDoNotFearFailureTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeIDoNotFearFailure = 372,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeGoodBadImTheGuyWithTheGunTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeGoodBadImTheGuyWithTheGun = 373,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeSayHelloToMyLittleFriendTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeSayHelloToMyLittleFriend = 374,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeYippeeKiYayTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeYippeeKiYay = 375,

        /// <summary>
        /// The Veteran, Elite and Legendary kill clubs are 376, 377 and 378, with no threshold in
        /// the value. ChallengeClub10000, ChallengeClub50000 and ChallengeClub100000 take 380 to
        /// 382, in the order of their figures.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeVeteranKillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeVeteranKillClub = 376,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeEliteKillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeEliteKillClub = 377,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeLegendaryKillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeLegendaryKillClub = 378,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeISeeDeadPeopleEverywhereTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeISeeDeadPeopleEverywhere = 379,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeClub10000Title), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeClub10000 = 380,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeClub50000Title), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeClub50000 = 381,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeClub100000Title), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeClub100000 = 382,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeDueProcessWithABulletTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeDueProcessWithABullet = 383,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeINeverMissTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeINeverMiss = 384,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeOutOfBubblegumTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeOutOfBubblegum = 385,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeIAintGotTimeToBleedTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeIAintGotTimeToBleed = 386,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeDayAtTheBeachTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeDayAtTheBeach = 387,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.ChallengeIAmLegendTitle), ResourceType = typeof(Languages.DisplayResources))]
        ChallengeIAmLegend = 388,

        #endregion

        #region Platoon

        /// <summary>
        /// Platoon does not follow the key pattern most modes use: the key is PlatoonMasterTitle,
        /// not MasterPlatoonTitle, and EndOfDaysMasterTitle does the same at 406.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonMasterTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonMaster = 389,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonBackIn65Title), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonBackIn65 = 390,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonBadVibesTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonBadVibes = 391,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonYouVolunteeredForThisTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonYouVolunteeredForThis = 392,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonFirstTimeTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonFirstTime = 393,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonImpossibilityOfReasonTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonImpossibilityOfReason = 394,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonIAmRealityTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonIAmReality = 395,

        /// <summary>
        /// Grunts (708), FreeYourMind (662), TakeThePain (893), IAmReality (737),
        /// ImpossibilityOfReason (739), InTheBush (740) and YouVolunteeredForThis (916) repeat
        /// Platoon award words without the prefix and are untitled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonGruntsTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonGrunts = 396,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonFreeYourMindTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonFreeYourMind = 397,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonTakeThePainTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonTakeThePain = 398,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonSgtBarnesTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonSgtBarnes = 399,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonInTheBushTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonInTheBush = 400,

        /// <summary>
        /// Platoon's Mvp, Veteran and Victory come last, at 401 to 403, twelve above PlatoonMaster
        /// at 389. PlatoonOverall (823) is untitled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonMvp = 401,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonVeteran = 402,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.PlatoonVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        PlatoonVictory = 403,

        #endregion

        /// <summary>
        /// This campaign sits after the Platoon region at 404 with its copy at 405. Base and copy
        /// stay adjacent, but from 429 the bases are odd (429, 431, 433), so the even-base rule of
        /// 308 to 337 does not carry over.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignChicagoWestTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignChicagoWest = 404,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignChicagoWestTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignChicagoWestDraveZo = 405,

        #region End Of Days

        /// <summary>
        /// EndOfDaysModes at 646 is untitled. Values 406 to 413 are the only ones citing EndOfDays
        /// keys.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysMasterTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysMaster = 406,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysTheGovernorTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysTheGovernor = 407,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysNeganTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysNegan = 408,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysDarylDixonTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysDarylDixon = 409,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysRickGrimesTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysRickGrimes = 410,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysMvp = 411,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysVictory = 412,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.EndOfDaysVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        EndOfDaysVeteran = 413,
        #endregion

        /// <summary>
        /// The general awards at 414, 415, 437 and 439 have no copy, while GeneralSithLord at 435
        /// does. The General prefix alone does not tell whether a copy exists.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralMayTheForceBeWithYouTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralMayTheForceBeWithYou = 414,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralJediMasterTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralJediMaster = 415,

        /// <summary>
        /// CampaignBattleWorks and Campaign18NorthCentral have no DraveZo twin.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBattleWorksTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBattleWorks = 416,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.Campaign18NorthCentralTitle), ResourceType = typeof(Languages.DisplayResources))]
        Campaign18NorthCentral = 417,

        #region Rush

        /// <summary>
        /// Rush lists Master, Victory, Veteran and Mvp at 418 to 421, another leading order.
        /// RushActivated (856) and RushAssault (857) are untitled.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.MasterRushTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushMaster = 418,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushVictoryTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushVictory = 419,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushVeteranTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushVeteran = 420,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushMvpTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushMvp = 421,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushBunkerBunnyTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushBunkerBunny = 422,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushUndefeatedTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushUndefeated = 423,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushGoGoGoTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushGoGoGo = 424,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushPeaShooterTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushPeaShooter = 425,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushNoMercyTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushNoMercy = 426,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushThreesACrowdTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushThreesACrowd = 427,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.RushBlockadeTitle), ResourceType = typeof(Languages.DisplayResources))]
        RushBlockade = 428,
        #endregion

        /// <summary>
        /// CampaignRenmeRel and CampaignRenmeRelDaybreak (456) are separate awards with separate
        /// keys. Matching by name prefix would merge them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRenmeRelTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRenmeRel = 429,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRenmeRelTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRenmeRelDraveZo = 430,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTankAmericaTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTankAmerica = 431,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTankAmericaTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTankAmericaDraveZo = 432,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignEliteTacticalTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignEliteTactical = 433,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignEliteTacticalTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignEliteTacticalDraveZo = 434,

        /// <summary>
        /// Not only campaigns have twins. This general award also has a DraveZo copy at 436 with
        /// the same key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSithLordTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSithLord = 435,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSithLordTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSithLordDraveZo = 436,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralStrangerWeekendTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralStrangerWeekend = 437,

        /// <summary>
        /// No copy follows this campaign, and 439 is a general award. CampaignBullseyeWoodbridge at
        /// 460 has its own key and its own pair.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBullseyeVirtualCombatTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBullseyeVirtualCombat = 438,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralTheForceIsStrongTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralTheForceIsStrong = 439,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTordaTorTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTordaTor = 440,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignTordaTorTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignTordaTorDraveZo = 441,

        /// <summary>
        /// CampaignValteMex (442), CampaignClassifiedYYC (443), CampaignSurviveKansasCity (446) and
        /// CampaignDistrict57 (447) have no copy. Their neighbours are other campaigns, not twins.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignValteMexTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignValteMex = 442,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignClassifiedYYCTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignClassifiedYYC = 443,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignZentaRioVZoneTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignZentaRioVZone = 444,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignZentaRioVZoneTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignZentaRioVZoneDraveZo = 445,

        /// <summary>
        /// This key is CampaignSurviveKansasCity, without the Title ending of the keys around it.
        /// Code that builds a key by appending Title to the member name would seek a property this
        /// member does not cite.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSurviveKansasCity), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSurviveKansasCity = 446,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignDistrict57Title), ResourceType = typeof(Languages.DisplayResources))]
        CampaignDistrict57 = 447,

        #region Guns
        /// <summary>
        /// The Guns region holds four general kill-club awards, 448 to 451, with no copies. The
        /// value carries no weapon or threshold information.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSawKillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSawKillClub = 448,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralShotgunKillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralShotgunKillClub = 449,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralM4KillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralM4KillClub = 450,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSmgKillClubTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSmgKillClub = 451,
        #endregion

        /// <summary>
        /// CampaignArea52Long (525) and CampaignArea52Short (526) are untitled. Only 452 and 453
        /// display CampaignArea52Title.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignArea52Title), ResourceType = typeof(Languages.DisplayResources))]
        CampaignArea52 = 452,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignArea52Title), ResourceType = typeof(Languages.DisplayResources))]
        CampaignArea52DraveZo = 453,

        /// <summary>
        /// The anniversary award has a DraveZo twin at 455 with the same key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSolrotra10YearAnniversaryTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSolrotra10YearAnniversary = 454,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.GeneralSolrotra10YearAnniversaryTitle), ResourceType = typeof(Languages.DisplayResources))]
        GeneralSolrotra10YearAnniversaryDraveZo = 455,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRenmeRelDaybreakTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRenmeRelDaybreak = 456,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRenmeRelDaybreakTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRenmeRelDaybreakDraveZo = 457,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBattlefieldCQBTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBattlefieldCQB = 458,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBattlefieldCQBTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBattlefieldCQBDraveZo = 459,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBullseyeWoodbridgeTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBullseyeWoodbridge = 460,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignBullseyeWoodbridgeTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignBullseyeWoodbridgeDraveZo = 461,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignGroundZeroTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignGroundZero = 462,

        /// <summary>
        /// From 462 to 471, ten campaigns in a row have no copy, so 463 follows 462 directly as a
        /// different campaign. Pairing resumes at 472 and 474.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignXStrikeTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignXStrike = 463,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignLebanonTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignLebanon = 464,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignDefcon1Title), ResourceType = typeof(Languages.DisplayResources))]
        CampaignDefcon1 = 465,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignRescateTacticoTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignRescateTactico = 466,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignIxreRexTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignIxreRex = 467,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignHeroesParadiseTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignHeroesParadise = 468,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignDistrict306Title), ResourceType = typeof(Languages.DisplayResources))]
        CampaignDistrict306 = 469,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignClassifiedYEGTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignClassifiedYEG = 470,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSpaceRaceTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSpaceRace = 471,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignCyriVanTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignCyriVan = 472,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignCyriVanTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignCyriVanDraveZo = 473,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSelsaTixRaleighTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSelsaTixRaleigh = 474,

        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignSelsaTixRaleighTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignSelsaTixRaleighDraveZo = 475,

        /// <summary>
        /// Value 476 is the highest titled value. It cites its own key, distinct from
        /// CampaignClassifiedYYCTitle at 443, so the two campaigns show different titles unless the
        /// resources hold the same text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Languages.DisplayResources.CampaignClassifiedYYCLockdownTitle), ResourceType = typeof(Languages.DisplayResources))]
        CampaignClassifiedYYCLockdown = 476,

        // Members the other parts use; numbers after those already given.
        Alamo = 477,
        /// <summary>
        /// Values 477 to 916 follow case-sensitive ordinal order of the member names, one apart.
        /// CampaignBattleWorksLong (530) comes before CampaignBattlefieldCQBLong (531) because W
        /// sorts before f. Adding a member at 917 keeps every existing value, while re-sorting with
        /// renumbering would shift every value after the insertion point.
        /// </summary>
        AlamoDoYouReadMe = 478,
        AlamoMastery = 479,
        /// <summary>
        /// AllDayLong (480) and ArmyOfOne (481) are not the titled GeneralAllDayLong (20) and
        /// GeneralArmyOfOne (2). Reflection finds no DisplayAttribute on them, so any title for
        /// these values must come from outside this enum.
        /// </summary>
        AllDayLong = 480,
        ArmyOfOne = 481,
        B4ck5t4bB4by = 482,
        BeMyValentine = 483,
        BlackHawkDownBlackHawk = 484,
        BlackHawkDownStrategicSynergy = 485,
        BlackHawkMastery = 486,
        /// <summary>
        /// BombsAway 487 to 492 and CovertOps 606 to 611 reuse SWAT suffixes such as
        /// AskQuestionsLater and ThugLife. No value or key links them to 112 or 113.
        /// </summary>
        BombsAwayAskQuestionsLater = 487,
        BombsAwayMatchPlayed = 488,
        BombsAwayMvp = 489,
        BombsAwayThugLife = 490,
        BombsAwayVeteran = 491,
        BombsAwayVictory = 492,
        /// <summary>
        /// The Borg names with Long, Short, Tactical and Virtual suffixes run from 493 to 524,
        /// interleaved alphabetically: BorgMvpLong is 501, BorgMvpShort 502, BorgMvpTactical 503
        /// and BorgMvpVirtual 504. None has a title, unlike BorgMvp at 137.
        /// </summary>
        Borg = 493,
        BorgAssimilationLong = 494,
        BorgAssimilationShort = 495,
        BorgAssimilationTactical = 496,
        BorgAssimilationVirtual = 497,
        BorgBorgTactical = 498,
        BorgBorgVirtual = 499,
        BorgLong = 500,
        BorgMvpLong = 501,
        BorgMvpShort = 502,
        BorgMvpTactical = 503,
        BorgMvpVirtual = 504,
        BorgNotTodayLong = 505,
        BorgNotTodayShort = 506,
        BorgNotTodayTactical = 507,
        BorgResistanceIsFutileLong = 508,
        BorgResistanceIsFutileShort = 509,
        BorgResistanceIsFutileTactical = 510,
        BorgShort = 511,
        BorgTactical = 512,
        BorgTheCollectiveLong = 513,
        BorgTheCollectiveShort = 514,
        BorgTheCollectiveTactical = 515,
        BorgVeteranLong = 516,
        BorgVeteranShort = 517,
        BorgVeteranTactical = 518,
        BorgVictoryLong = 519,
        BorgVictoryShort = 520,
        BorgVictoryTactical = 521,
        BorgWeAreTheBorgLong = 522,
        BorgWeAreTheBorgShort = 523,
        BorgWeAreTheBorgTactical = 524,
        CampaignArea52Long = 525,
        CampaignArea52Short = 526,
        CampaignAuroraLong = 527,
        CampaignAuroraShort = 528,
        /// <summary>
        /// The _NT, Long and Short campaign members from 525 to 605 are untitled. CampaignAurora_NT
        /// is 529 while CampaignAurora is 308, and no arithmetic connects the two.
        /// </summary>
        CampaignAurora_NT = 529,
        CampaignBattleWorksLong = 530,
        CampaignBattlefieldCQBLong = 531,
        CampaignBattlefieldCQBShort = 532,
        CampaignBrateVio_NT = 533,
        CampaignBullseyeVirtualCombatShort = 534,
        /// <summary>
        /// The CampaignComplete members from 535 to 583 mostly come in AsRookies and AsSpecialists
        /// pairs at adjacent values. CampaignCompleteIxreRex (549) and CampaignCompleteSpaceRace
        /// (567) stand alone, and 543 and 544 end in AsSpecialist, so name matching has to accept
        /// both endings.
        /// </summary>
        CampaignCompleteBrateVioAsRookies = 535,
        CampaignCompleteBrateVioAsSpecialists = 536,
        CampaignCompleteBullseyeWoodbridgeAsRookies = 537,
        CampaignCompleteBullseyeWoodbridgeAsSpecialists = 538,
        CampaignCompleteChicagoWestAsRookies = 539,
        CampaignCompleteChicagoWestAsSpecialists = 540,
        CampaignCompleteCyriVanAsRookies = 541,
        CampaignCompleteCyriVanAsSpecialists = 542,
        CampaignCompleteDistrict306AsSpecialist = 543,
        CampaignCompleteDistrict57AsSpecialist = 544,
        CampaignCompleteEliteTacticalAsRookies = 545,
        CampaignCompleteEliteTacticalAsSpecialists = 546,
        CampaignCompleteFenreLixAsRookies = 547,
        CampaignCompleteFenreLixAsSpecialists = 548,
        CampaignCompleteIxreRex = 549,
        CampaignCompleteMadisonAsRookies = 550,
        CampaignCompleteMadisonAsSpecialists = 551,
        CampaignCompleteMelraRaAsRookies = 552,
        CampaignCompleteMelraRaAsSpecialists = 553,
        CampaignCompleteMinneapolisAsRookies = 554,
        CampaignCompleteMinneapolisAsSpecialists = 555,
        CampaignCompleteRaldeLioAsRookies = 556,
        CampaignCompleteRaldeLioAsSpecialists = 557,
        CampaignCompleteRallaNiaAsRookies = 558,
        CampaignCompleteRallaNiaAsSpecialists = 559,
        CampaignCompleteRenmeRelAsRookies = 560,
        CampaignCompleteRenmeRelAsSpecialists = 561,
        CampaignCompleteRenmeRelDaybreakAsRookies = 562,
        CampaignCompleteRenmeRelDaybreakAsSpecialists = 563,
        CampaignCompleteRescateTactico = 564,
        CampaignCompleteSolrotraAsRookies = 565,
        CampaignCompleteSolrotraAsSpecialists = 566,
        CampaignCompleteSpaceRace = 567,
        CampaignCompleteSurviveKansasCityAsSpecialists = 568,
        CampaignCompleteSyriVoAsRookies = 569,
        CampaignCompleteSyriVoAsSpecialists = 570,
        CampaignCompleteTalsaZoBordeauxAsRookies = 571,
        CampaignCompleteTalsaZoBordeauxAsSpecialists = 572,
        CampaignCompleteTalsaZoTarbesAsRookies = 573,
        CampaignCompleteTalsaZoTarbesAsSpecialists = 574,
        CampaignCompleteTalsaZoToulouseAsRookies = 575,
        CampaignCompleteTalsaZoToulouseAsSpecialists = 576,
        CampaignCompleteTankAmericaAsRookies = 577,
        CampaignCompleteTankAmericaAsSpecialists = 578,
        CampaignCompleteTordaTorAsRookies = 579,
        CampaignCompleteTordaTorAsSpecialists = 580,
        /// <summary>
        /// This name ends in Asrookies. Enum.Parse matches names case-sensitively unless ignoreCase
        /// is true, so "CampaignCompleteValteMexAsRookies" parses to 581 only when case is ignored.
        /// </summary>
        CampaignCompleteValteMexAsrookies = 581,
        CampaignCompleteZentaRioVZoneAsRookies = 582,
        CampaignCompleteZentaRioVZoneAsSpecialists = 583,
        CampaignEllaFenLong = 584,
        CampaignEllaFenShort = 585,
        CampaignEllaFen_NT = 586,
        CampaignFenreLix_NT = 587,
        CampaignMadison_NT = 588,
        CampaignMelraRa_NT = 589,
        CampaignMinneapolis_NT = 590,
        CampaignRaldeLio_NT = 591,
        CampaignRallaNia_NT = 592,
        CampaignSellaVikLong = 593,
        CampaignSellaVikShort = 594,
        CampaignSellaVik_NT = 595,
        CampaignSelsaTixRaleighLong = 596,
        CampaignSelsaTixRaleighShort = 597,
        CampaignSolrotra_NT = 598,
        CampaignSyriVo_NT = 599,
        CampaignTalsaZoBordeaux_NT = 600,
        CampaignTalsaZoTarbes_NT = 601,
        CampaignTalsaZoToulouse_NT = 602,
        CampaignZenriLixLong = 603,
        CampaignZenriLixShort = 604,
        CampaignZenriLix_NT = 605,
        CovertOpsAskQuestionsLater = 606,
        CovertOpsMvp = 607,
        CovertOpsRespawn = 608,
        CovertOpsThugLife = 609,
        CovertOpsVeteran = 610,
        CovertOpsVictory = 611,
        CyberneticsMastery = 612,
        CyberneticsMilitaryIntelMastery = 613,
        /// <summary>
        /// DarkGames 614 to 619 reuse the JudgeJuryExe and PrepareToBeJudged suffixes of 60 and 62
        /// without sharing their values or keys.
        /// </summary>
        DarkGamesJudgeJuryExe = 614,
        DarkGamesMastery = 615,
        DarkGamesMvp = 616,
        DarkGamesPrepareToBeJudged = 617,
        DarkGamesVeteran = 618,
        DarkGamesVictory = 619,
        DiscountDoubleCheck = 620,
        DogDaysOfSummer = 621,
        DomesticThreatMastery = 622,
        DomesticThreatTactical = 623,
        Domination = 624,
        DominationAndYoureOut = 625,
        DominationDominateThisTactical = 626,
        DominationMvpTactical = 627,
        DominationPhase2 = 628,
        DominationTactical = 629,
        DominationTotalDominationTactical = 630,
        DominationType = 631,
        DominationVeteranTactical = 632,
        DominationVictoryTactical = 633,
        /// <summary>
        /// DraveZoMaster (634) and MasterDraveZo (282) are two members. Only 282 carries
        /// MasterDraveZoTitle, and Enum.Parse("DraveZoMaster") returns 634.
        /// </summary>
        DraveZoMaster = 634,
        /// <summary>
        /// EaseOfUseKill100 (635) and EaseOfUseTag100 (636) share the 100 milestone in name only.
        /// The titled values are GeneralKill100 at 11 and GeneralTag100DraveZo at 180.
        /// </summary>
        EaseOfUseKill100 = 635,
        EaseOfUseTag100 = 636,
        Elimination = 637,
        EliminationFullOnAssaultTactical = 638,
        EliminationMastery = 639,
        EliminationMvpTactical = 640,
        EliminationSoleSurvivorTactical = 641,
        EliminationTactical = 642,
        EliminationType = 643,
        EliminationVeteranTactical = 644,
        EliminationVictoryTactical = 645,
        EndOfDaysModes = 646,
        Espionage = 647,
        /// <summary>
        /// Espionage names 647 to 660, MultiplayerEspionage 815 to 818 and PulseEspionage 828 to
        /// 831 are untitled. They are separate from the titled 128 to 134 and 223 to 229.
        /// </summary>
        Espionage0DeathsPerGame = 648,
        Espionage10Victories = 649,
        EspionageAchievements = 650,
        EspionageEfficiencyTactical = 651,
        EspionageEliteExpert = 652,
        EspionageEliteExpertTag = 653,
        EspionageIronMan = 654,
        EspionageMastery = 655,
        EspionageMvpTactical = 656,
        EspionageSwiftMomentumTactical = 657,
        EspionageTactical = 658,
        EspionageVeteranTag = 659,
        EspionageVictoryTag = 660,
        FathersDay = 661,
        FreeYourMind = 662,
        FrostyApi = 663,
        GameModeMatch = 664,
        GeneralArmyOfOneTag = 665,
        GeneralAssassin = 666,
        GeneralBeMyValentineTag = 667,
        GeneralChristmasTactical = 668,
        GeneralChristmasTag = 669,
        GeneralChristmasVirtual = 670,
        /// <summary>
        /// The GeneralCorporate members 671 to 676 reuse suffixes of titled general awards, for
        /// example GeneralCorporateWinterIsComing beside GeneralWinterIsComing at 22. They carry no
        /// attribute.
        /// </summary>
        GeneralCorporateScore1000000 = 671,
        GeneralCorporateSithLord = 672,
        GeneralCorporateSpringFling = 673,
        GeneralCorporateThanksgiving = 674,
        GeneralCorporateToDyeFor = 675,
        GeneralCorporateWinterIsComing = 676,
        GeneralDogDaysOfSummerTag = 677,
        GeneralFathersDayTag = 678,
        GeneralHalloweenTactical = 679,
        GeneralHalloweenTag = 680,
        GeneralHalloweenVirtual = 681,
        GeneralIndependenceDayTag = 682,
        GeneralJoinTheRanksTag = 683,
        GeneralMemorialDayTactical = 684,
        GeneralMemorialDayVirtual = 685,
        GeneralScore1000000_NT = 686,
        GeneralSolrotra10YearAnniversarySolo = 687,
        /// <summary>
        /// GeneralTag100 (688) differs from GeneralTag100DraveZo (180) only by the suffix.
        /// Stripping DraveZo from 180's name gives 688, which has no title. Stripping it from
        /// SupplyGrabMasterDraveZo gives 89, which has a different key than 270.
        /// </summary>
        GeneralTag100 = 688,
        GeneralTag1000 = 689,
        GeneralTag10000 = 690,
        GeneralTag2500 = 691,
        GeneralTag500 = 692,
        GeneralTag5000 = 693,
        /// <summary>
        /// GeneralTagLevel10 to 50 at 694 to 698, PulseReachLevel10 to 50 at 835 to 839 and
        /// ReachLevel10 to 50 at 841 to 845 step by one per ten levels, like 6 to 10. None of them
        /// has a title.
        /// </summary>
        GeneralTagLevel10 = 694,
        GeneralTagLevel20 = 695,
        GeneralTagLevel30 = 696,
        GeneralTagLevel40 = 697,
        GeneralTagLevel50 = 698,
        GeneralTagLicenseToChill = 699,
        GeneralTagLikeABoss = 700,
        GeneralTagLucky = 701,
        GeneralTagMemorialDay = 702,
        GeneralTagMothersDay = 703,
        GeneralTagSafetyInNumbers = 704,
        GeneralThanksgivingTactical = 705,
        GeneralThanksgivingVirtual = 706,
        GrimReaper = 707,
        Grunts = 708,
        HeadShot = 709,
        HellsBellsBringTheRainCorporate = 710,
        HellsBellsLetItRingCorporate = 711,
        /// <summary>
        /// This alias adds no new value: HellsBellsMVP equals HellsBellsMvp, 46, so
        /// HellsBellsMVPCorporate continues at 712 after 711. Enum.GetNames includes both names,
        /// and Enum.GetValues yields 46 once per name, sorted beside 46 rather than here.
        /// </summary>
        HellsBellsMVP = HellsBellsMvp,
        HellsBellsMVPCorporate = 712,
        HellsBellsMasterCorporate = 713,
        HomeTeamBellMastery = 714,
        HomeTeamDominationMastery = 715,
        HomeTeamEliminationMastery = 716,
        HomeworkEliminator = 717,
        HomeworkMastery = 718,
        HomeworkMvp = 719,
        HomeworkOneLifeToLive = 720,
        HomeworkVeteran = 721,
        HomeworkVictory = 722,
        HumanityLethalMastery = 723,
        HumanityLethalMvp = 724,
        HumanityLethalUnmasked = 725,
        HumanityLethalVeteran = 726,
        HumanityLethalVictory = 727,
        HumanityLethalZergRush = 728,
        /// <summary>
        /// HungerGames 729 to 736 and MasterHungerGames (770) carry the names in the keys cited by
        /// 270 to 275, without Title. None of them is titled.
        /// </summary>
        HungerGamesActivated = 729,
        HungerGamesMatchPlayed = 730,
        HungerGamesMvp = 731,
        HungerGamesQuickSupply = 732,
        HungerGamesRespawn = 733,
        HungerGamesSlowAndSteady = 734,
        HungerGamesVeteran = 735,
        HungerGamesVictory = 736,
        IAmReality = 737,
        ImStayingAlive = 738,
        ImpossibilityOfReason = 739,
        InTheBush = 740,
        IndependenceDay = 741,
        JailBreakPlayed = 742,
        JoinTheRanks = 743,
        /// <summary>
        /// The Judge Dredd Simple and Advanced members at 744 to 758 alternate, Advanced before
        /// Simple, with JudgeDreddMastery at 748 placed alphabetically between JudgeJuryExeSimple
        /// and MvpAdvanced. None is linked by value to 58 to 64 or 230 to 236.
        /// </summary>
        JudgeDreddImTheLawAdvanced = 744,
        JudgeDreddImTheLawSimple = 745,
        JudgeDreddJudgeJuryExeAdvanced = 746,
        JudgeDreddJudgeJuryExeSimple = 747,
        JudgeDreddMastery = 748,
        JudgeDreddMvpAdvanced = 749,
        JudgeDreddMvpSimple = 750,
        JudgeDreddPlayedAdvanced = 751,
        JudgeDreddPlayedSimple = 752,
        JudgeDreddPrepareToBeJudgedAdvanced = 753,
        JudgeDreddPrepareToBeJudgedSimple = 754,
        JudgeDreddVeteranAdvanced = 755,
        JudgeDreddVeteranSimple = 756,
        JudgeDreddVictoryAdvanced = 757,
        JudgeDreddVictorySimple = 758,
        JuggernautMvpAdvanced = 759,
        JuggernautMvpSimple = 760,
        JuggernautVictoryAdvanced = 761,
        JuggernautVictorySimple = 762,
        /// <summary>
        /// Kill1000 (763) precedes Kill10000 (764), Kill2500 (765), Kill500 (766) and Kill5000
        /// (767) because the names sort as text, not as numbers. These values do not rise with the
        /// threshold, unlike GeneralKill100 to GeneralKill10000 at 11 to 16.
        /// </summary>
        Kill1000 = 763,
        Kill10000 = 764,
        Kill2500 = 765,
        Kill500 = 766,
        Kill5000 = 767,
        /// <summary>
        /// Master (768), Mvp (819), Veteran (910) and Victory (911) are bare suffix names with
        /// values of their own. Nothing in this enum maps them to any mode's award, and they carry
        /// no title.
        /// </summary>
        Master = 768,
        MasterCombatSurvival = 769,
        MasterHungerGames = 770,
        MasterMedic = 771,
        MasterMi = 772,
        MasterMih = 773,
        MasterPlanB = 774,
        MasterReaper = 775,
        MasterSupplyGrab = 776,
        MasterSwat = 777,
        MasterTacticalAcumen = 778,
        MasterTeamDm = 779,
        MasterUbl = 780,
        MasterWam = 781,
        MedicCorpsemanUp = 782,
        MedicMastery = 783,
        MedicsOverall = 784,
        MedicsVeteran = 785,
        MedicsVictory = 786,
        MiEliminator = 787,
        MiMvp = 788,
        MiOneLifeToLive = 789,
        MiVeteran = 790,
        MiVictory = 791,
        MihEliminator = 792,
        MihMvp = 793,
        MihOneLifeToLive = 794,
        MihVeteran = 795,
        MihVictory = 796,
        MilitaryIntelligenceEliminator = 797,
        MilitaryIntelligenceMvp = 798,
        MilitaryIntelligenceOneLifeToLive = 799,
        MilitaryIntelligenceOverall = 800,
        MilitaryIntelligenceVeteran = 801,
        MilitaryIntelligenceVictory = 802,
        MissingHomeworkOverall = 803,
        MultiplayerDominationMvp = 804,
        MultiplayerDominationTotalDomination = 805,
        MultiplayerDominationType = 806,
        MultiplayerDominationVeteran = 807,
        MultiplayerDominationVictory = 808,
        MultiplayerEliminationFullOnAssault = 809,
        MultiplayerEliminationMvp = 810,
        MultiplayerEliminationSoleSurvivor = 811,
        MultiplayerEliminationType = 812,
        MultiplayerEliminationVeteran = 813,
        MultiplayerEliminationVictory = 814,
        MultiplayerEspionageAchievements = 815,
        MultiplayerEspionageEfficiency = 816,
        MultiplayerEspionageMvp = 817,
        MultiplayerEspionageSwiftMomentum = 818,
        Mvp = 819,
        /// <summary>
        /// None (820), NotApplicable (821) and Unknown (909) are ordinary nonzero members. A field
        /// left at its default holds 0, so comparing it with any of these three returns false and
        /// does not detect an unset award.
        /// </summary>
        None = 820,
        NotApplicable = 821,
        OperationsGameMode = 822,
        PlatoonOverall = 823,
        PlayedGameWhackAMole = 824,
        /// <summary>
        /// The Pulse members 825 to 839 repeat general award names with a Pulse prefix, for example
        /// PulseArmyOfOne beside GeneralArmyOfOne at 2. Like the rest of this block, they have no
        /// title.
        /// </summary>
        PulseArmyOfOne = 825,
        PulseBeMyValentine = 826,
        PulseDogDaysOfSummer = 827,
        PulseEspionage0DeathsPerGame = 828,
        PulseEspionage10Victories = 829,
        PulseEspionageVeteran = 830,
        PulseEspionageVictory = 831,
        PulseFathersDay = 832,
        PulseIndependenceDay = 833,
        PulseJoinTheRanks = 834,
        PulseReachLevel10 = 835,
        PulseReachLevel20 = 836,
        PulseReachLevel30 = 837,
        PulseReachLevel40 = 838,
        PulseReachLevel50 = 839,
        RampageBigBoom = 840,
        ReachLevel10 = 841,
        ReachLevel20 = 842,
        ReachLevel30 = 843,
        ReachLevel40 = 844,
        ReachLevel50 = 845,
        Reaper = 846,
        ReaperPlague = 847,
        Respawn = 848,
        RoboticsMastery = 849,
        RoboticsSabotageMastery = 850,
        RoboticsSabotageMvp = 851,
        RoboticsSabotageUnmasked = 852,
        RoboticsSabotageVeteran = 853,
        RoboticsSabotageVictory = 854,
        RoboticsSabotageZergRush = 855,
        RushActivated = 856,
        RushAssault = 857,
        SafeCrackerActivated = 858,
        SafeCrackerMastery = 859,
        /// <summary>
        /// The SchoolBell members here are named like the keys cited by 216 to 222 without Title,
        /// for example SchoolBellVeteran (866), yet they are untitled. Every titled SchoolBell
        /// value ends in DraveZo.
        /// </summary>
        SchoolBellBringTheRain = 860,
        SchoolBellLetItRing = 861,
        SchoolBellMaster = 862,
        SchoolBellMastery = 863,
        SchoolBellMvp = 864,
        SchoolBellSavedByTheBell = 865,
        SchoolBellVeteran = 866,
        SchoolBellVictory = 867,
        /// <summary>
        /// The School members 868 to 877 reuse suffixes of titled general awards, for example
        /// SchoolWinterIsComing beside GeneralWinterIsComing at 22. They share neither a value nor
        /// a title.
        /// </summary>
        SchoolLicenseToChill = 868,
        SchoolLikeABoss = 869,
        SchoolLucky = 870,
        SchoolMothersDay = 871,
        SchoolSafetyInNumbers = 872,
        SchoolSpringFling = 873,
        SchoolTeacherImTheLaw = 874,
        SchoolTeacherMaster = 875,
        SchoolToDyeFor = 876,
        SchoolWinterIsComing = 877,
        SgtBarnes = 878,
        Singularity = 879,
        Sniper = 880,
        SniperActivated = 881,
        SomethingYouWatchPartTwo = 882,
        SpaceInvadersMastery = 883,
        SupplyDropActivated = 884,
        SupplyGrabMatchPlayed = 885,
        SwatMatchPlayed = 886,
        SwatRespawn = 887,
        /// <summary>
        /// Tag1000 to Tag5000 at 888 to 892 follow the same text order as the Kill members, so
        /// Tag500 is 891 and Tag5000 is 892. No member is named plain Tag100.
        /// </summary>
        Tag1000 = 888,
        Tag10000 = 889,
        Tag2500 = 890,
        Tag500 = 891,
        Tag5000 = 892,
        TakeThePain = 893,
        /// <summary>
        /// TeamCombat 894 to 902 and TeamDeathmatch 903 to 905 share suffixes with titled awards.
        /// Only the DraveZo-suffixed TeamCombat members at 207 to 213 and TeamDeathmatch 31 to 37
        /// are titled.
        /// </summary>
        TeamCombatGetOnTheField = 894,
        TeamCombatMatchPlayed = 895,
        TeamCombatMvp = 896,
        TeamCombatRespawn = 897,
        TeamCombatVeteran = 898,
        TeamCombatVictory = 899,
        TeamCombatWatchAndLearn = 900,
        TeamCombatWeHadItAllAlong = 901,
        TeamCombatWooo = 902,
        TeamDeathmatchGetOnTheField = 903,
        TeamDeathmatchMatchPlayed = 904,
        TeamDeathmatchRespawn = 905,
        /// <summary>
        /// Terminator (906) and TerminatorMatchPlayed (907) are untitled and lie outside the titled
        /// range 338 to 347.
        /// </summary>
        Terminator = 906,
        TerminatorMatchPlayed = 907,
        Ubl = 908,
        Unknown = 909,
        Veteran = 910,
        Victory = 911,
        WetwareMastery = 912,
        /// <summary>
        /// WhackAMole (913) and WhackAMoleMissionSuccess (914) are untitled. The titled Whack A
        /// Mole awards are 283 to 290.
        /// </summary>
        WhackAMole = 913,
        WhackAMoleMissionSuccess = 914,
        WorldLeagueGeorge = 915,
        /// <summary>
        /// Value 916 is the highest, so 917 is the next free number. The values in use are 0 to
        /// 122, 126 to 152 and 154 to 916.
        /// </summary>
        YouVolunteeredForThis = 916,
    }
}
