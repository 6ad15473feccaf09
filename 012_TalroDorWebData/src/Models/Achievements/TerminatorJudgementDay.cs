/*
 * Awards a Terminator achievement for 15 kills landed within 60 seconds. It slides a window of 15
 * consecutive kill hits over the array from MatchEventHitKillsForPlayer. It succeeds when the
 * first and last hit of any window are at most 60 seconds apart. The latest window's bounds and
 * gap are written to public properties as the check runs.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorJudgementDay : MatchPlayerAchievementBase
    {
        public const int MinimumNumberOfKills = 15;
        public const int MinimumNumberOfSeconds = 60;

        public TerminatorJudgementDay(SessionMode sessionMode)
            : base
        (
                achievementType: AchievementType.TerminatorJudgementDay,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorJudgementDayDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode
        )
        {
        }

        /// <summary>
        /// Set by each recursion step and overwritten on every CheckComplete call, so these values
        /// describe only the last window examined. Time is not updated when the window runs past
        /// the end.
        /// </summary>
        public int EndingIndex { get; private set; }

        public int StartingIndex { get; private set; }

        public int Time { get; private set; }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // No role is checked here, and the OtherTeamCollection below is built without a role
            // argument.
            return GameModeType.Terminator.Equals(gameModeType) &&
                MatchPlayerHasEnoughKills(matchPlayer) &&
                AreKillsWithinTimelimit(matchPlayer);
        }

        private bool AreAnyKillsWithinLimit_Rec(MatchEventHit[] matchEventHits, int index)
        {
            StartingIndex = index;
            // With 15 kills the window ends 14 places after its start, so for a 14-hit array the
            // first window ends at index 14 and the check returns false at once. Hits at 10
            // through 65 seconds across indices 0 to 14 give Time 55 and succeed.
            EndingIndex = index + MinimumNumberOfKills - 1;
            if (EndingIndex >= matchEventHits.Length)
                return false;

            var matchEventHitLittle = matchEventHits[StartingIndex];
            var matchEventHitBig = matchEventHits[EndingIndex];

            return AreKillsWithinLimit(matchEventHitLittle, matchEventHitBig) ||
                                   AreAnyKillsWithinLimit_Rec(matchEventHits, ++index);
        }

        private bool AreKillsWithinLimit(MatchEventHit matchEventHitOne,
            MatchEventHit matchEventHitTwo)
        {
            Time = matchEventHitTwo.SecondsFromStart - matchEventHitOne.SecondsFromStart;

            return Time <= MinimumNumberOfSeconds;
        }

        private bool AreKillsWithinTimelimit(MatchPlayer matchPlayer)
        {
            var matchEventHitKillsForPlayer = new MatchEventHitKillsForPlayer(new OtherTeamCollection(matchPlayer),
                matchPlayer.PlayerId).ToArray();

            return AreAnyKillsWithinLimit_Rec(matchEventHitKillsForPlayer, 0);
        }

        private bool MatchPlayerHasEnoughKills(MatchPlayer matchPlayer)
        {
            return MinimumNumberOfKills <= matchPlayer.Kills;
        }
    }
}
