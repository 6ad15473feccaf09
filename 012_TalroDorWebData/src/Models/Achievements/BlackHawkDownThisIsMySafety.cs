/*
 * Completes a StandardScore Black Hawk Down achievement, under BlackHawkDownBlackHawk, when a
 * human team player lands at least one kill in a solo-versus-AI match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownThisIsMySafety : MatchPlayerAchievementBase
    {
        public BlackHawkDownThisIsMySafety(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownThisIsMySafety,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownThisIsMySafetyDescription,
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

            // One kill is enough and the outcome is ignored, while zero kills fails even in a win.
            return matchPlayer.Kills > 0
                   && matchPlayer.RoleType == RoleType.HumanTeam;
        }
    }
}
