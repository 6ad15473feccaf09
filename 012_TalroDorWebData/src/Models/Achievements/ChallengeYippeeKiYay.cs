/*
 * Completes a challenge if any one match in a player's match collection was a top finish at
 * Legendary difficulty.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeYippeeKiYay : MatchPlayerCollectionAchievement
    {
        public ChallengeYippeeKiYay(Enums.SessionMode sessionMode) 
            : base(AchievementType.ChallengeYippeeKiYay, AchievementCategoryType.Challenges, 
                  DisplayResources.ChallengeYippeeKiYayDescription,
                  20, sessionMode: sessionMode) { }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // A null collection returns false, and an empty one also returns false because Any
            // finds nothing.
            if (playerMatches == null)
                return false;

            return playerMatches.Any(p => p.TopPlayerFinish && p.DifficultyFlag.IsLegendary());
        }
    }
}
