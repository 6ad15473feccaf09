/*
 * Completes when a player's match history holds at least three top-player finishes at elite
 * difficulty within one facility session on one date. A null history returns false, and the game
 * mode argument is not used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeSayHelloToMyLittleFriend : MatchPlayerCollectionAchievement
    {
        public ChallengeSayHelloToMyLittleFriend(SessionMode sessionMode)
            : base(AchievementType.ChallengeSayHelloToMyLittleFriend, AchievementCategoryType.Challenges, DisplayResources.ChallengeSayHelloToMyLittleFriendDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            if (playerMatches == null)
                return false;

            var eliteMvpSessionsByDay = playerMatches
                                        .Where(p => p.TopPlayerFinish && p.DifficultyFlag.IsElite())
                                        .GroupBy(m => new { m.MatchTeam.Match.FacilitySessionId, m.MatchTeam.Match.SessionDate })
                                        .ToList();

            return eliteMvpSessionsByDay.Any(sessionDayMvps => sessionDayMvps.Count() >= 3);
        }
    }
}
