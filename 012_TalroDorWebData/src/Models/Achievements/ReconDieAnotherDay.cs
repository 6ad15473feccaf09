/*
 * Completes for a Recon winner who had no deaths and made at least five kills.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconDieAnotherDay : MatchPlayerAchievementBase
    {
        #region Constructor
        /// <summary>
        /// Passes 20 where the simpler Recon achievements pass 10.
        /// </summary>
        public ReconDieAnotherDay(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconDieAnotherDay, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconDieAnotherDayDescription, 20, Common.Enums.AchievementType.MasterRecon, sessionMode)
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

            // The kill bound is inclusive: a deathless win with 5 kills passes, one with 4 fails.
            return value.Winner &&
                   value.Deaths == 0 &&
                   value.Kills >= 5;
        }
        #endregion Public Methods
    }
}
