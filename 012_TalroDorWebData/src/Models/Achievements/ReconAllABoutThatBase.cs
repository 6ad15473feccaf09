/*
 * Completes in a Recon match once the player has at least one ShotsHitReconCaptures.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconAllAboutThatBase : MatchPlayerAchievementBase
    {
        #region Constructor
        public ReconAllAboutThatBase(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconAllAboutThatBase, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconAllAboutThatBaseDescription, 10, Common.Enums.AchievementType.MasterRecon, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Recon)
            {
                return false;
            }

            // Any positive count qualifies, so 1 passes and 0 fails; win status is ignored.
            return value.ShotsHitReconCaptures > 0;
        }
        #endregion Public Methods
    }
}
