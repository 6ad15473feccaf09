/*
 * Platoon achievement whose thresholds scale with the team's furthest round. The player needs at
 * least 10 kills and at most 2 deaths for each round reached, and the team must reach at least two
 * rounds.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonSgtBarnes
        : MatchPlayerAchievementBase
    {
        private const int RequiredMinKillsPerRound = 10;

        private const int RequiredMaxDeathsPerRound = 2;

        private const int RequiredRounds = 2;

        public PlatoonSgtBarnes(SessionMode sessionMode)
            : base(AchievementType.SgtBarnes, AchievementCategoryType.Platoon, DisplayResources.PlatoonSgtBarnesDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon)
                return false;

            var finalRound = matchPlayer.MatchTeam.PlatoonFurthestRound();

            // For example, with a furthest round of 3 the player needs 30 or more kills and 6 or
            // fewer deaths. The totals come from the whole match record, not from individual
            // rounds.
            var conditionOne = matchPlayer.Kills >= finalRound * RequiredMinKillsPerRound;

            var conditionTwo = matchPlayer.Deaths <= finalRound * RequiredMaxDeathsPerRound;

            return finalRound >= RequiredRounds && conditionOne && conditionTwo;
        }
    }
}
