/*
 * Awards a SafeCracker win in a match lasting one minute or less, reading ActualDuration as ticks.
 */
using System;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SafeCrackerFreakyFast : MatchPlayerAchievementBase
    {
        public SafeCrackerFreakyFast(SessionMode sessionMode)
            : base(AchievementType.SafeCrackerFreakyFast, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerFreakyFastDescription,
            10, AchievementType.GameModeMatch, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            if (mode != GameModeType.SafeCracker)
                return false;

            // TotalMinutes is fractional, so 600,000,000 ticks (60 s) gives exactly 1.0 and
            // passes, while one tick more fails; a zero duration also passes.
            return matchPlayer.Winner && TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.ActualDuration).TotalMinutes <= 1;
        }
    }
}
