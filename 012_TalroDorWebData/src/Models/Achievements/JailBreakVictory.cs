/*
 * Completes for any JailBreak match the player won, in any role.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakVictory : MatchPlayerAchievementBase
    {
        #region Constructor
        /// <summary>
        /// Tagged with MasterJailBreak, like the other JailBreak achievements shown.
        /// </summary>
        public JailBreakVictory(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakVictory, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakVictoryDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Role, kills and deaths are ignored; only mode and Winner decide.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   matchPlayer.Winner;
        }
        #endregion Public Methods
    }
}
