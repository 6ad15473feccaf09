/*
 * Completes when TopPlayerFinish is set for the player in a Recon match.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconMvp : MatchPlayerAchievementBase
    {
        #region Constructor
        public ReconMvp(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconMvp, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconMvpDescription, 10, Common.Enums.AchievementType.MasterRecon, sessionMode)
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

            // Win status plays no part, so a top finisher on the losing team still qualifies.
            return value.TopPlayerFinish;
        }
        #endregion Public Methods
    }
}
