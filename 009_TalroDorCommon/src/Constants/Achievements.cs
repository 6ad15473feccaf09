/*
 * Integer constants for achievement types, grouped as game-mode masters with their online twins,
 * then the Juggernaut set. They are const, so their values are compiled into every caller;
 * changing one needs those callers rebuilt.
 */
namespace TalroDor.Common.Constants
{
    /// <summary>
    /// Achievement type values (PelbeNo.Common.Enums.AchievementType) of the master achievements and of the
    /// Juggernaut set, under the names the achievement classes use. The Online names are the DraveZo twins.
    /// </summary>
    public static class Achievements
    {
        /// <summary>
        /// Zero is also the default of int, so an unset achievement value already compares equal to
        /// this one.
        /// </summary>
        public const int MasterTalroDor = 0;
        public const int MasterDraveZo = 282;

        public const int MasterTeamDeathmatch = 36;
        public const int MasterTeamCombat = 212;
        public const int MasterSafeCracker = 43;
        public const int MasterHellsBells = 50;
        public const int MasterSchoolBell = 221;
        public const int MasterDomination = 56;
        public const int MasterDominationOnline = 241;
        public const int MasterJudgeDredd = 63;
        public const int MasterJudgeDreddOnline = 235;
        public const int MasterBlackHawkDown = 65;
        public const int MasterDomesticThreat = 79;
        public const int MasterSupplyGrab = 89;
        public const int MasterHungerGames = 270;
        public const int MasterElimination = 94;
        public const int MasterEliminationOnline = 243;
        public const int MasterMedic = 99;
        public const int MasterMilitaryIntelligence = 104;
        public const int MasterMissingHomework = 276;
        public const int MasterSwat = 109;
        public const int MasterSwatOnline = 255;
        public const int MasterEspionage = 133;
        public const int MasterEspionageOnline = 228;
        public const int MasterBorg = 136;
        public const int MasterBorgOnline = 262;
        public const int MasterReaper = 146;
        public const int MasterAlamo = 160;
        public const int MasterRecon = 291;
        public const int MasterSniper = 299;
        public const int MasterTerminator = 338;
        public const int MasterInfected = 348;
        public const int MasterJailBreak = 358;
        public const int MasterPlatoon = 389;
        public const int MasterEndOfDays = 406;
        public const int MasterRush = 418;

        /// <summary>
        /// Each online Juggernaut value is its local value plus 176, for example 73 to 249 and 78
        /// to 254. Both runs skip the same step, 75 and 251. The master pairs follow no single
        /// offset (56 to 241, 63 to 235), so no formula maps a master to its twin.
        /// </summary>
        public const int Juggernaut = 73;
        public const int JuggernautVeteran = 74;
        public const int JuggernautVictory = 76;
        public const int JuggernautUnmasked = 77;
        public const int JuggernautZergRush = 78;
        public const int JuggernautOnline = 249;
        public const int JuggernautVeteranOnline = 250;
        public const int JuggernautVictoryOnline = 252;
        public const int JuggernautUnmaskedOnline = 253;
        public const int JuggernautZergRushOnline = 254;
    }
}
