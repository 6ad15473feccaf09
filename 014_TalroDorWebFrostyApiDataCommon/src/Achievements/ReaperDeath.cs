/*
 * Rush achievement under the Reaper parent that requires a kill-to-death ratio of at least four in
 * one match record.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperDeath
        : MatchPlayerAchievementBase
    {
        public ReaperDeath(SessionMode sessionMode)
            : base(AchievementType.ReaperDeath, AchievementCategoryType.Rush, DisplayResources.ReaperDeathDescription, 10, AchievementType.Reaper, sessionMode)
        {
        }


        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Rush)
                return false;

            // Integer division truncates: 9 kills over 2 deaths gives 4 and passes, while 7 over 2
            // gives 3 and fails. With zero deaths the raw kill count is used, so 4 kills passes.
            var kdr = matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths;

            return kdr >= 4;
        }
    }
}
