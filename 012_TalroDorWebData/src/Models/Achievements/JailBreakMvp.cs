/*
 * Completes when TopPlayerFinish is set for the player in a JailBreak match, with no role or win
 * requirement.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakMvp : MatchPlayerAchievementBase
    {
        #region Constructor
        public JailBreakMvp(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakMvp, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakMvpDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // TopPlayerFinish is read as stored on the match player; nothing here computes a
            // ranking.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   matchPlayer.TopPlayerFinish;
        }
        #endregion Public Methods
    }
}
