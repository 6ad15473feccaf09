/*
 * Tracks progress toward ten Infected wins across a player's match collection. ApplyProgress
 * stores the CountWinnerOfGameModeType result in CurrentValue, and CheckComplete compares the same
 * count with the threshold. Each call computes the count afresh from the collection passed in.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Guards;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedVeteran : MatchPlayerCollectionProgressAchievement
    {
        #region Constants
        /// <summary>
        /// Also handed to the base constructor after 0, so the stored target and the completion
        /// test share one value.
        /// </summary>
        private const Int32 MinimunNumberGames = 10;
        #endregion Constants

        #region Constructor
        public InfectedVeteran(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.InfectedVeteran, Common.Enums.AchievementCategoryType.Infected, DisplayResources.InfectedVeteranDescription, 10, Common.Enums.AchievementType.MasterInfected, 0, MinimunNumberGames, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(IEnumerable<MatchPlayer> matchPlayers, GameModeType gameModeType)
        {
            // The negated less-than reads as count >= 10, so nine wins fail and ten pass. Outside
            // Infected mode it returns false without counting.
            return gameModeType.Equals(GameModeType.Infected) &&
                   !(this.CountWinnerOfGameModeType(matchPlayers, GameModeType.Infected) < MinimunNumberGames);
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> matchPlayers)
        {
            this.CurrentValue = this.CountWinnerOfGameModeType(matchPlayers, GameModeType.Infected);
        }
        #endregion Public Methods
    }
}
