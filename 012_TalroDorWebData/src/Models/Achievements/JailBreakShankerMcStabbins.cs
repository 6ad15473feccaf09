/*
 * Completes when a cop ends a JailBreak match with zero kills, whether the match was won or lost.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakShankerMcStabbins : MatchPlayerAchievementBase
    {
        #region Constructors
        public JailBreakShankerMcStabbins(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakShankerMcStabbins, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakShankerMcStabbinsDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructors

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Uses the stored Kills total, so a single kill anywhere in the match disqualifies the
            // player.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   matchPlayer.RoleType.Equals(RoleType.Cop) &&
                   matchPlayer.Kills.Equals(0);
        }
        #endregion Public Methods
    }
}
