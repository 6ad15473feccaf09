/*
 * Marks one match record complete when the game mode passed in is DirtyBomb and the record's
 * TopPlayerFinish flag is set. Role, kills and Winner are not looked at, so a losing top finisher
 * still qualifies.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownMvp: MatchPlayerAchievementBase
    {
        public BlackHawkDownMvp(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownMvp, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownMvpDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value,
            GameModeType gameMode)
        {
            return gameMode == GameModeType.DirtyBomb && value.TopPlayerFinish;
        }
    }
}
