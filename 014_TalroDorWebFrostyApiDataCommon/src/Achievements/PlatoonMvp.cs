/*
 * Platoon achievement that completes for one match record when the mode is Platoon and the
 * record's TopPlayerFinish flag is set. No round data is consulted.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonMvp
        : MatchPlayerAchievementBase
    {
        public PlatoonMvp(SessionMode sessionMode)
            : base(AchievementType.Mvp, AchievementCategoryType.Platoon, DisplayResources.PlatoonMvpDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Platoon && value.TopPlayerFinish;
        }
    }
}
