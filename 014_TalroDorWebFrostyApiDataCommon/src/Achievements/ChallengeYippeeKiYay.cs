/*
 * Completes once any match in the player's history is a top-player finish at legendary difficulty.
 * A null history returns false, and the game mode argument is not consulted.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeYippeeKiYay : MatchPlayerCollectionAchievement
    {
        public ChallengeYippeeKiYay(SessionMode sessionMode)
            : base(AchievementType.ChallengeYippeeKiYay, AchievementCategoryType.Challenges, DisplayResources.ChallengeYippeeKiYayDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            if (playerMatches == null)
                return false;

            // Any stops at the first qualifying match, so a single legendary MVP finish is enough.
            return playerMatches.Any(p => p.TopPlayerFinish && p.DifficultyFlag.IsLegendary());
        }
    }
}
