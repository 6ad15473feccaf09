/*
 * Completes a StandardScore Black Hawk Down achievement, under BlackHawkDownBlackHawk, when a
 * human left team player wins a solo-versus-AI match without dying.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownNoOneLeftBehind : MatchPlayerAchievementBase
    {
        public BlackHawkDownNoOneLeftBehind(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownNoOneLeftBehind,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownNoOneLeftBehindDescription,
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

            // Deaths must be exactly zero, so a win with one death fails, and so do zero deaths in
            // a loss.
            return matchPlayer.Deaths == 0
                   && matchPlayer.RoleType == RoleType.HumanLeftTeam
                   && matchPlayer.Winner;
        }
    }
}
