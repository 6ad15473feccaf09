/*
 * Rush achievement under the Reaper parent that completes for a single match record in which the
 * player died zero times. A record from any other mode never counts, even with no deaths.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperFamine
        : MatchPlayerAchievementBase
    {
        public ReaperFamine(SessionMode sessionMode)
            : base(AchievementType.ReaperFamine, AchievementCategoryType.Rush, DisplayResources.ReaperFamineDescription, 10, AchievementType.Reaper, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Rush)
                return false;

            return value.Deaths == 0;
        }
    }
}
