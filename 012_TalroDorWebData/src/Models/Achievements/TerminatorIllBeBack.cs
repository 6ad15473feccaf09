/*
 * Awards a Terminator achievement to a GoodGuy with at least two kills when two of their kills on
 * BadGuy players fall within 60 seconds of each other. The kill hits come from
 * MatchEventHitKillsForPlayer, and a recursive walk compares each hit with the one after it.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorIllBeBack : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Inclusive upper bound: a gap of exactly 60 seconds still qualifies.
        /// </summary>
        public const int MinimumAmountOfSecondsBetweenKills = 60;
        public const int MinimumNumberOfKills = 2;

        public TerminatorIllBeBack(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorIllBeBack,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorIllBeBackDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            return GameModeType.Terminator.Equals(gameMode) &&
                   MatchPlayerIsGoodGuyAndHasEnoughKills(matchPlayer) &&
                   AreAnyKillsWithinLimit(matchPlayer);
        }

        private static bool AreAnyKillsWithinLimit(MatchPlayer matchPlayer)
        {
            var matchEventHitKillsForPlayer =
                new MatchEventHitKillsForPlayer(new OtherTeamCollection(matchPlayer, RoleType.BadGuy), matchPlayer.PlayerId);

            // Pairs are taken in the order the helper yields them, starting at index 0.
            return AreAnyKillsWithinLimit_Rec(matchEventHitKillsForPlayer.ToArray(), 0);
        }

        /// <summary>
        /// Returns false once fewer than two hits remain, so an empty or one-element array gives
        /// false. Each level checks one adjacent pair. Kills at 100, 200 and 250 seconds fail on
        /// the first pair (gap 100) and pass on the second (gap 50). Recursion depth grows with the
        /// number of kills.
        /// </summary>
        private static bool AreAnyKillsWithinLimit_Rec(MatchEventHit[] matchEventHits, int index)
        {
            if (index >= matchEventHits.Length - 1)
                return false;

            var matchEventList = matchEventHits[index];
            // The pre-increment moves index forward so the recursive call starts from the second
            // hit of this pair.
            var matchEventBig = matchEventHits[++index];

            return AreKillsWithinLimit(matchEventList, matchEventBig) ||
                        AreAnyKillsWithinLimit_Rec(matchEventHits, index);
        }

        private static bool AreKillsWithinLimit(MatchEvent matchEventOne, MatchEvent matchEventTwo)
        {
            var time = matchEventTwo.SecondsFromStart - matchEventOne.SecondsFromStart;
            return time <= MinimumAmountOfSecondsBetweenKills;
        }

        private static bool MatchPlayerIsGoodGuyAndHasEnoughKills(MatchPlayer matchPlayer)
        {
            return RoleType.GoodGuy.Equals(matchPlayer.RoleType) &&
                   !(matchPlayer.Kills < MinimumNumberOfKills);
        }
    }
}
