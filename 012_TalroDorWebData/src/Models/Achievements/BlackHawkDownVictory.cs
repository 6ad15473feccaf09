/*
 * Completes a StandardScore Black Hawk Down achievement, under BlackHawkDownBlackHawk, for any
 * player flagged as winner of a solo-versus-AI match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownVictory : MatchPlayerAchievementBase
    {
        public BlackHawkDownVictory(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownVictory,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownVictoryDescription,
                   StandardScore,
                   AchievementType.BlackHawkDownBlackHawk,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.BlackHawkDownSoloVsAi)
            {
                return false;
            }

            // No role check applies, so a win on any team qualifies once the mode check passes.
            return matchPlayer.Winner;
        }
    }
}
