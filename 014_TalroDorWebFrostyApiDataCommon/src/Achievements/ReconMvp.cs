/*
 * Grants a Recon-mode achievement to the player flagged as the match's top finisher.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconMvp : MatchPlayerAchievementBase
    {
        public ReconMvp(SessionMode sessionMode)
            : base(AchievementType.ReconMvp,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconMvpDescription,
                10,
                AchievementType.ReconVictory,
                sessionMode)
        {
        }
        
        /// <summary>
        /// Relies entirely on the TopPlayerFinish flag already set on the record; nothing here
        /// ranks players, and other modes return false.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;

            return isRecon ? value.TopPlayerFinish : false;
        }
    }
}
