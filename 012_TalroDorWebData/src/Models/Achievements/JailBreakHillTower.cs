/*
 * Completes for a prisoner in a JailBreak match whose LargestKillStreak reaches five.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakHillTower : MatchPlayerAchievementBase
    {
        #region Constants
        /// <summary>
        /// Inclusive: a streak of 5 qualifies, 4 does not.
        /// </summary>
        public const Int32 MinimalKillStreak = 5;
        #endregion Constants

        #region Constructors
        public JailBreakHillTower(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakHillTower, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakHillTowerDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructors

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Win status is not considered; mode and role only gate the streak test.
            return gameModeType.Equals(GameModeType.JailBreak) && matchPlayer.RoleType.Equals(RoleType.Prisoner) &&
                   matchPlayer.LargestKillStreak >= MinimalKillStreak;
        }
        #endregion Public Methods
    }
}
