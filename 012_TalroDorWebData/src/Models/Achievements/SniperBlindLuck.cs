/*
 * Completes for a winner in a Sniper-mode match whose SniperRating is 50 or lower.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperBlindLuck : MatchPlayerAchievementBase
    {
        #region Constructors
        public SniperBlindLuck(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.SniperBlindLuck, Common.Enums.AchievementCategoryType.Sniper, DisplayResources.SniperBlindLuckDescription, 10, Common.Enums.AchievementType.MasterSniper, sessionMode)
        {
        }
        #endregion Constructors

        #region Public Methods
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Sniper)
            {
                return false;
            }

            // The bound is inclusive: a rating of 50.00 with a win qualifies, 50.01 does not. A
            // low rating in a lost match fails.
            return value.SniperRating <= 50.00 && value.Winner;
        }
        #endregion Public Methods
    }
}
