/*
 * Completes a StandardScore Black Hawk Down achievement, parented by BlackHawkDownBlackHawk, when
 * the player finishes as top player in a solo-versus-AI match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownMvp : MatchPlayerAchievementBase
    {
        public BlackHawkDownMvp(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownMvp,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownMvpDescription,
                   StandardScore,
                   AchievementType.BlackHawkDownBlackHawk,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Neither role nor win is checked, so the top-player flag in the right game mode is
            // the whole rule.
            return gameMode == GameModeType.BlackHawkDownSoloVsAi
                   && value.TopPlayerFinish;
        }
    }
}
