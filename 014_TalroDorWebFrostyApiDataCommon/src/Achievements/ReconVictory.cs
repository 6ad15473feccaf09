/*
 * Grants a Recon-mode achievement for winning a single Recon match.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconVictory : MatchPlayerAchievementBase
    {
        public ReconVictory(SessionMode sessionMode)
            : base(AchievementType.ReconVictory,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconVictoryDescription,
                10,
                AchievementType.ReconVictory,
                sessionMode)
        {
        }
        
        /// <summary>
        /// In Recon mode the result is exactly matchPlayer.Winner; in every other mode it is false,
        /// regardless of the win.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;
            return isRecon ? matchPlayer.Winner : false;            
        }
    }
}
