/*
 * Counts a player's JailBreak wins over a collection of matches toward ten. ApplyProgress writes
 * the CountWinnerOfGameModeType result into CurrentValue, and CheckComplete recomputes the same
 * count for its threshold test.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakVeteran : MatchPlayerCollectionProgressAchievement
    {
        #region Constants
        /// <summary>
        /// Passed to the base after 0 and reused by CheckComplete, keeping the target and the test
        /// in step.
        /// </summary>
        private const Int32 MinimunNumberGames = 10;
        #endregion Constants

        #region Constructor
        public JailBreakVeteran(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakVeteran, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakVeteranDescription, 10, Common.Enums.AchievementType.MasterJailBreak, 0, MinimunNumberGames, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(IEnumerable<MatchPlayer> matchPlayers, GameModeType gameModeType)
        {
            // Equivalent to count >= 10, so nine wins fail and ten pass. Other modes return false
            // before any counting.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   !(this.CountWinnerOfGameModeType(matchPlayers, GameModeType.JailBreak) < MinimunNumberGames);
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> matchPlayers)
        {
            this.CurrentValue = this.CountWinnerOfGameModeType(matchPlayers, GameModeType.JailBreak);
        }
        #endregion Public Methods
    }
}
