/*
 * Grants a Recon-mode achievement for making at least one recon capture in a match, with no
 * requirement to win.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconAllAboutThatBase : MatchPlayerAchievementBase
    {
        public ReconAllAboutThatBase(SessionMode sessionMode)
            : base(AchievementType.ReconAllAboutThatBase,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconAllAboutThatBaseDescription,
                10,
                AchievementType.ReconVictory,
                sessionMode)
        {
        }

        /// <summary>
        /// Any positive ShotsHitReconCaptures qualifies, so one capture is enough; zero captures,
        /// or any mode other than Recon, gives false.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;

            return isRecon ? value.ShotsHitReconCaptures > 0 : false;
        }
    }
}
