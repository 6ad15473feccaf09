/*
 * Rush achievement under the Reaper parent that completes when the match mode is Rush and the
 * record's TopPlayerFinish flag is set. Kills, deaths and round data are not consulted.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperMvp
        : MatchPlayerAchievementBase
    {
        public ReaperMvp(SessionMode sessionMode)
            : base(AchievementType.ReaperMvp, AchievementCategoryType.Rush, DisplayResources.ReaperMvpDescription, 10, AchievementType.Reaper, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Rush && value.TopPlayerFinish;
        }
    }
}
