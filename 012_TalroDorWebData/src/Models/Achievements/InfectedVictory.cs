/*
 * Completes for any Infected match the player won, regardless of role, kills or deaths.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedVictory : MatchPlayerAchievementBase
    {
        #region Constructors
        /// <summary>
        /// Tagged with MasterInfected, like the other Infected achievements shown.
        /// </summary>
        public InfectedVictory(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.InfectedVictory, Common.Enums.AchievementCategoryType.Infected, DisplayResources.InfectedVictoryDescription, 10, Common.Enums.AchievementType.MasterInfected, sessionMode)
        {
        }
        #endregion Constructors

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Mode is tested first, so a win in another mode never qualifies.
            return gameModeType.Equals(GameModeType.Infected) &&
                   matchPlayer.Winner;
        }
        #endregion Public Methods
    }
}
