/*
 * Completes when a player in the Cop role wins a JailBreak match.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakOnePhoneCall : MatchPlayerAchievementBase
    {
        #region Constructor
        public JailBreakOnePhoneCall(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakOnePhoneCall, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakOnePhoneCallDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // All three conditions must hold, so a winning prisoner, or a cop winning in another
            // mode, gives false.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   matchPlayer.RoleType.Equals(RoleType.Cop) &&
                   matchPlayer.Winner;
        }
        #endregion Public Methods
    }
}
