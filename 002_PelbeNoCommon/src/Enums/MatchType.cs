namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known match types.
    /// </summary>
    public enum MatchType : short
    {
        /// <summary>
        /// Specifies an unknown match type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Specifies a tactical match type.
        /// </summary>
        Tactical = 1,

        /// <summary>
        /// Specifies a dravezo match type.
        /// </summary>
        DraveZo = 2,

        /// <summary>
        /// Specifies a tactical ranked match type.
        /// </summary>
        TacticalRanked = 3,

        /// <summary>
        /// Specifies a apocalypse match type.
        /// </summary>
        Apocalypse = 4,

        /// <summary>
        /// Specifies a dravezo ranked match type.
        /// </summary>
        DraveZoRanked = 5,

        /// <summary>
        /// Specifies a shooting gallery match type.
        /// </summary>
        ShootingGallery = 6,

        /// <summary>
        /// Specifies a apocalypse template match type.
        /// </summary>
        ApocalypseTemplate = 7,

        /// <summary>
        /// Specifies a target match type.
        /// </summary>
        Targets = 8,

        /// <summary>
        /// Specifies a traditional match type.
        /// </summary>
        Traditional = 9,

        // Members the other parts use; numbers after those already given.
        Animals = 10,
        BattleRoyale = 11,
        Business_Client_Test = 12,
        Competitive = 13,
        Custom = 14,
        Deathmatch = 15,
        DoubleElimination = 16,
        FMAS = 17,
        FPS = 18,
        FacilityStandard = 19,
        FacilityZombieMonsterHunt = 20,
        Halloween = 21,
        HighVolumeMatch = 22,
        KnockOut = 23,
        LocationHeroHostage = 24,
        LocationPickYourOpponent = 25,
        LocationStandard = 26,
        LocationZombieMonsterHunt = 27,
        MPS = 28,
        Match = 29,
        Mayhem = 30,
        MissionCardCasual = 31,
        MissionCardRanked = 32,
        None = 33,
        Ranked = 34,
        RankedMatch = 35,
        Ranked_Promotion = 36,
        Ranked_Promotion_PromotionTest = 37,
        RoleModelSelect = 38,
        ShareTheLoad = 39,
        SingleElimination = 40,
        Solo = 41,
        SoloTraining = 42,
        Strategy = 43,
        TPS = 44,
        TargetPractice = 45,
        Team = 46,
        TeamTraining = 47,
        Tournament = 48,
        TournamentTutorial = 49,
        Training = 50,
        Virtual = 51,
        Pro = 52,
        Specop = 53,
    }
}
