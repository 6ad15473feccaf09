/*
 * Completes a HardScore challenge when the given match records contain at least three top-player
 * finishes at elite difficulty within one facility session on the same session date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeSayHelloToMyLittleFriend : MatchPlayerCollectionAchievement
    {
        public ChallengeSayHelloToMyLittleFriend(SessionMode sessionMode)
            : base(AchievementType.ChallengeSayHelloToMyLittleFriend,
                   AchievementCategoryType.Challenges,
                   DisplayResources.ChallengeSayHelloToMyLittleFriendDescription,
                   HardScore,
                   sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // A null collection yields false, and gameMode is never consulted, so finishes from
            // any mode count.
            if (playerMatches == null)
            {
                return false;
            }

            // The grouping key is the session id plus the date. Three qualifying finishes in one
            // session on one date pass, while two on one date and one on another do not.
            var countMvpsByDate =
                playerMatches.Where(p => p.TopPlayerFinish && p.DifficultyFlag.IsElite())
                             .GroupBy(m =>
                                      new { FacilitySessionId = m.MatchTeam.Match.FacilitySessionId, m.MatchTeam.Match.SessionDate })
                             .ToList();

            return countMvpsByDate.Any(sessionDayMvps => sessionDayMvps.Count() >= 3);
        }
    }
}
