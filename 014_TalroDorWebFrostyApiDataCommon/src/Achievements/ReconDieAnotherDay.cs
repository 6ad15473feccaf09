/*
 * Grants a Recon-mode achievement for winning a match without dying while getting at least five
 * kills.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconDieAnotherDay : MatchPlayerAchievementBase
    {
        public ReconDieAnotherDay(SessionMode sessionMode)
            : base(AchievementType.ReconDieAnotherDay,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconDieAnotherDayDescription,
                20,
                AchievementType.ReconVictory,
                sessionMode)
        {
        }
        
        /// <summary>
        /// All three conditions must hold together: a win with 6 kills and 1 death fails, as does a
        /// deathless win with 4 kills.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;

            return isRecon ? value.Winner && value.Deaths == 0 && value.Kills >= 5 : false;
        }
    }
}
