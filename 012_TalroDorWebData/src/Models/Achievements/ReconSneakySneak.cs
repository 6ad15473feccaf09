/*
 * Tracks a player's overall ShotsHitReconCaptures from a GlobalPlayerRanking toward 20.
 * ApplyProgress copies the value into CurrentValue, and CheckComplete completes at 20 or more, but
 * only when called with Recon mode.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconSneakySneak : GlobalPlayerRankingProgressAchievement
    {
        #region Constructors
        public ReconSneakySneak(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconSneakySneak, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconSneakySneakDescription, 20, Common.Enums.AchievementType.MasterRecon, 0, 20, sessionMode)
        {
        }

        #endregion Constructors

        #region Public Methods
        public override void ApplyProgress(GlobalPlayerRanking currentValue)
        {
            // The value is copied without any mode check.
            this.CurrentValue = currentValue.ShotsHitReconCaptures;
        }

        public override bool CheckComplete(GlobalPlayerRanking value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Recon)
            {
                return false;
            }

            // Inclusive: 20 completes and 19 does not, matching the 20 passed to the base.
            return value.ShotsHitReconCaptures >= 20;
        }
        #endregion Public Methods
    }
}
