/*
 * Awards a Terminator achievement to a GoodGuy who kills three BadGuy players without dying in
 * between. Kill hits from MatchEventHitKillsForPlayer and the player's own fatal hits become
 * weighted events. These are merged into one timeline and scanned with a counter that a death
 * resets.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorNoFate : MatchPlayerAchievementBase
    {
        public const int MinimumNumberOfKills = 3;

        public TerminatorNoFate(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorNoFate,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorNoFateDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Terminator.Equals(gameModeType) &&
                   MatchPlayerIsGoodGuyAndHasEnoughKills(matchPlayer) &&
                   KilledEnoughTerminatorsBeforeDeath(matchPlayer);
        }

        /// <summary>
        /// Sorts by time, then by weight, so at the same second a kill (weight 0) is processed
        /// before a death (weight 1) and still counts toward the run. The query is deferred and
        /// runs only when the loop enumerates it.
        /// </summary>
        private IEnumerable<WeightedKillEvent> GetAllWeightedKillEvents(IEnumerable<MatchEventHit> playerKills, IEnumerable<MatchEventHit> playerDeaths)
        {
            return GetWeightedKillEvents(playerKills, 0)
                .Concat(GetWeightedKillEvents(playerDeaths, 1))
                .OrderBy(x => x.Seconds)
                .ThenBy(x => x.Weight);
        }

        private IEnumerable<WeightedKillEvent> GetWeightedKillEvents(IEnumerable<MatchEventHit> matchEventHits, int weight)
        {
            return matchEventHits
                .Select(x => new WeightedKillEvent(weight, x.SecondsFromStart));
        }

        private bool KilledEnoughTerminatorsBeforeDeath(MatchPlayer matchPlayer)
        {
            var playerKills = new MatchEventHitKillsForPlayer(new OtherTeamCollection(matchPlayer, RoleType.BadGuy), matchPlayer.PlayerId);
            // The player's own hits with WasKilled mark the moments the run breaks.
            var playerDeaths = matchPlayer.MatchEventHits.Where(x => x.WasKilled);
            var allWeightedKillEvents = GetAllWeightedKillEvents(playerKills, playerDeaths);

            var killsBeforeDeath = 0;
            // Kills at 10 and 20, a death at 30, then kills at 40, 50 and 60 count 1, 2, back to
            // 0, then 1, 2, 3. The method returns true on the kill at 60.
            foreach (var killEvent in allWeightedKillEvents)
            {
                // If kill event
                if (killEvent.Weight.Equals(0))
                {
                    // Add kill to killsBeforeDeath and see if total is 3
                    killsBeforeDeath++;
                    // The counter rises by one per kill, so it reaches the target exactly and
                    // returns at once.
                    if (killsBeforeDeath.Equals(MinimumNumberOfKills))
                        return true;
                }

                // If death event, Reset killsBeforeDeath
                if (killEvent.Weight.Equals(1))
                    killsBeforeDeath = 0;
            }

            return false;
        }

        /// <summary>
        /// Requires at least MinimumNumberOfKills in total, so the timeline is never built when
        /// three kills are impossible.
        /// </summary>
        private bool MatchPlayerIsGoodGuyAndHasEnoughKills(MatchPlayer matchPlayer)
        {
            return RoleType.GoodGuy.Equals(matchPlayer.RoleType) &&
                    matchPlayer.Kills >= MinimumNumberOfKills;
        }

        /// <summary>
        /// One timeline entry: Weight 0 for a kill by the player, 1 for the player's death, and
        /// Seconds from the hit's SecondsFromStart.
        /// </summary>
        private class WeightedKillEvent
        {
            public WeightedKillEvent(int weight, int seconds)
            {
                Weight = weight;
                Seconds = seconds;
            }

            public int Seconds { get; private set; }

            public int Weight { get; private set; }
        }
    }
}
