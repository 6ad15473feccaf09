/*
 * Completes for any won match record in the DirtyBomb game mode; role, kills and deaths are
 * ignored.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownVictory: MatchPlayerAchievementBase
    {
        public BlackHawkDownVictory(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownVictory, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownVictoryDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.DirtyBomb)
                return false;

            // Once the mode check has passed, Winner alone decides, so every win in that mode
            // qualifies.
            return matchPlayer.Winner;
        }
    }
}
