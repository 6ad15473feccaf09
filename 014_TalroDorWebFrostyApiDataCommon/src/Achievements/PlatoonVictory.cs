/*
 * Platoon achievement that completes for one match record when the mode is Platoon and the record
 * is marked as a win. No other statistics are consulted.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonVictory
        : MatchPlayerAchievementBase
    {
        public PlatoonVictory(SessionMode sessionMode)
            : base(AchievementType.Victory, AchievementCategoryType.Platoon, DisplayResources.PlatoonVictoryDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return GameModeType.Platoon.Equals(gameMode) && value.Winner;
        }
    }
}
