/*
 * Completes whenever the player wins a Recon match.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconVictory : MatchPlayerAchievementBase
    {
        #region Constructor
        public ReconVictory(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconVictory, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconVictoryDescription, 10, Common.Enums.AchievementType.MasterRecon, sessionMode)
        {
        }
        #endregion

        #region Public Methods
        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Recon)
            {
                return false;
            }

            // Role, kills and deaths are not examined; once the mode matches, Winner alone
            // decides.
            return matchPlayer.Winner;
        }
        #endregion
    }
}
