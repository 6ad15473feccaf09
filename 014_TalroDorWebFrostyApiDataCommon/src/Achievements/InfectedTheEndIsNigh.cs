/*
 * Checks an Infection achievement for an infected player who, after their first death, lands five
 * kills within 120 seconds. AreInfectionsWithinTimeLimit collects the kills made strictly after
 * that death and sorts them by time. It then hands the array to a recursive scan that slides a
 * window of five consecutive kills along it.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedTheEndIsNigh : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfKills = 5;
        public const int MinimalAmountOfTime = 120;

        public InfectedTheEndIsNigh(SessionMode sessionMode)
            : base(
                AchievementType.InfectedTheEndIsNigh,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedTheEndIsNighDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        {
        }

        public override bool CheckComplete(TransferModels.MatchPlayerTransportModel matchPlayer,
            GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                    && RoleType.Infected.Equals(matchPlayer.RoleType)
                    && matchPlayer.Deaths > 0
                    && matchPlayer.Kills >= MinimalNumberOfKills
                    && AreInfectionsWithinTimeLimit(matchPlayer);
        }

        private bool AreInfectionsWithinTimeLimit(TransferModels.MatchPlayerTransportModel matchPlayer)
        {
            var firstDeath = matchPlayer
                .MatchEventHits
                .Where(x => x.WasKilled)
                .OrderBy(x => x.SecondsFromStart)
                .First()
                .SecondsFromStart;

            // Sorting is required because the scan compares only the first and last kill of each
            // window of consecutive entries.
            var killedHits =
                new MatchEventHitKillsForPlayer(matchPlayer.MatchTeam.Match.MatchTeams, matchPlayer.PlayerId)
                    .Where(x => x.SecondsFromStart > firstDeath)
                    .OrderBy(x => x.SecondsFromStart)
                    .ToArray();

            return AreInfectionsWithinTimeLimit_Rec(killedHits, 0);
        }

        private bool AreInfectionsWithinTimeLimit_Rec(MatchEventHitTransportModel[] matchEventHits, int index)
        {
            // This is the index of the fifth kill in the window that starts at index; index 0
            // gives 4.
            var nextIndex = index + MinimalNumberOfKills - 1;

            // If fewer than five kills remain from index on, no window fits and the search ends
            // false.
            if (matchEventHits.Length <= nextIndex)
                return false;

            var startingTime = matchEventHits.ElementAt(index);
            var timeCheckIndex = matchEventHits.ElementAt(nextIndex);

            // Kills at 130, 150, 200, 240 and 245 span 115 seconds and pass at once. With 260 as
            // the last kill the span is 130, so a sixth kill would be needed for the next window.
            // Recursion depth is bounded by the array length.
            return ((timeCheckIndex.SecondsFromStart - startingTime.SecondsFromStart <= MinimalAmountOfTime)
                    || AreInfectionsWithinTimeLimit_Rec(matchEventHits, ++index));
        }
    }
}
