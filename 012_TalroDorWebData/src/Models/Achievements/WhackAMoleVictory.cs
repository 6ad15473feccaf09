/*
 * Completes a StandardScore WhackAMole achievement, parented by WhackAMoleMissionSuccess, for any
 * player flagged as winner of a WhackAMole match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleVictory : MatchPlayerAchievementBase
    {
        public WhackAMoleVictory(SessionMode sessionMode)
            : base(AchievementType.WhackAMoleVictory,
                   AchievementCategoryType.WhackAMole,
                   DisplayResources.WhackAMoleVictoryDescription,
                   StandardScore,
                   AchievementType.WhackAMoleMissionSuccess,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Any other mode returns false before the win flag is read, and role is never checked.
            if (gameMode != GameModeType.WhackAMole)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
