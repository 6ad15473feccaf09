/*
 * Completes when a cop wins a JailBreak match without a single death.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakTopBunk : MatchPlayerAchievementBase
    {
        #region Constructor
        public JailBreakTopBunk(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakTopBunk, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakTopBunkDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // The && chain stops at the first failing test, so a lost match never reaches the
            // death check. For example, a winning cop with Deaths of 1 fails.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   matchPlayer.RoleType.Equals(RoleType.Cop) &&
                   matchPlayer.Winner &&
                   matchPlayer.Deaths.Equals(0);
        }
        #endregion Public Methods
    }
}
