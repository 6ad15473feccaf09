/*
 * Completes when a player in the Prisoner role wins a JailBreak match. JailBreakOnePhoneCall tests
 * the same win for the Cop role.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakWarden : MatchPlayerAchievementBase
    {
        #region Constructor
        public JailBreakWarden(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakWarden, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakWardenDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Any of the three tests failing, such as a win as a cop, gives false.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   matchPlayer.RoleType.Equals(RoleType.Prisoner) &&
                   matchPlayer.Winner;
        }
        #endregion Public Methods
    }
}
