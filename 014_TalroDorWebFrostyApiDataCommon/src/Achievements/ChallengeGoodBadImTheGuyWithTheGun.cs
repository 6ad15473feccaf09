/*
 * Completes when a player's match history holds at least five top-player finishes at veteran
 * difficulty within one facility session on one date. A null history returns false, and the game
 * mode argument is never read.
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
    public class ChallengeGoodBadImTheGuyWithTheGun : MatchPlayerCollectionAchievement
    {
        public ChallengeGoodBadImTheGuyWithTheGun(SessionMode sessionMode)
            : base(AchievementType.ChallengeGoodBadImTheGuyWithTheGun, AchievementCategoryType.Challenges, DisplayResources.ChallengeGoodBadImTheGuyWithTheGunDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            if (playerMatches == null)
                return false;

            var veteranMvpSessionsByDay = playerMatches
                .Where(p => p.TopPlayerFinish && p.DifficultyFlag.IsVeteran())
                .GroupBy(m => new { m.MatchTeam.Match.FacilitySessionId, m.MatchTeam.Match.SessionDate })
                .ToList();

            return veteranMvpSessionsByDay.Any(sessionDayMvps => sessionDayMvps.Count() >= 5);
        }
    }
}
