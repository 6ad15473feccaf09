/*
 * Tracks a Recon-mode progress achievement for reaching twenty recon captures, read from the
 * player's global ranking record rather than from individual matches.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconSneakySneak : GlobalPlayerRankingProgressAchievement
    {
        public ReconSneakySneak(SessionMode sessionMode)
            : base(AchievementType.ReconSneakySneak,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconSneakySneakDescription,
                20,
                AchievementType.ReconVictory,
                0,
                20,
                sessionMode)
        {
        }

        public override bool CheckComplete(GlobalPlayerRankingTransportModel value, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;

            return isRecon ? value.ShotsHitReconCaptures >= 20 : false;
        }

        /// <summary>
        /// Copies ShotsHitReconCaptures straight into CurrentValue with no mode check; 13 captures
        /// gives progress 13, and CheckComplete stays false until the total reaches 20.
        /// </summary>
        public override void ApplyProgress(GlobalPlayerRankingTransportModel currentValue)
        {
            CurrentValue = currentValue.ShotsHitReconCaptures;
        }
    }
}
