/*
 * Grants a Rush-mode achievement to the player whose match record has TopPlayerFinish set; whether
 * the team won plays no part.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class RushMvp : MatchPlayerAchievementBase
    {
        public RushMvp(SessionMode sessionMode)
            : base(AchievementType.RushMvp,
                AchievementCategoryType.MatchModeRush,
                DisplayResources.RushMvpDescription,
                10,
                AchievementType.RushAssault,
                sessionMode)
        {}
        /// <summary>
        /// Other modes return false even for a top finisher.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Rush 
                && value.TopPlayerFinish;
        }
    }
}
