/*
 * Completes a StandardScore Black Hawk Down achievement, under the BlackHawkDownBlackHawk parent,
 * when a human left team player scores at least seventeen kills in a solo-versus-AI match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownImOnSeventeen : MatchPlayerAchievementBase
    {
        public BlackHawkDownImOnSeventeen(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownImOnSeventeen,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownImOnSeventeenDescription,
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

            // This compares total kills, not a streak: 17 kills passes, 16 fails, and the match
            // result does not matter.
            return matchPlayer.Kills >= 17
                   && matchPlayer.RoleType == RoleType.HumanLeftTeam;
        }
    }
}
