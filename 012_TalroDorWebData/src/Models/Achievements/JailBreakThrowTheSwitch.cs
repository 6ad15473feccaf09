/*
 * Completes for a JailBreak prisoner with at least thirty kills, confirmed twice. The first check
 * is against the Kills field, the second against the number of kill events
 * MatchEventHitKillsForPlayer yields over the team collection made with the Cop role. Unlike
 * JailBreakBusted, it applies no time limit.
 */
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakThrowTheSwitch : MatchPlayerAchievementBase
    {
        #region Constants
        /// <summary>
        /// Both checks use this inclusive bound: 30 qualifies, 29 fails.
        /// </summary>
        public const Int32 MinimalNumberOfKills = 30;
        #endregion Constants

        #region Constructors
        public JailBreakThrowTheSwitch(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakThrowTheSwitch, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakThrowTheSwitchDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructors

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // The field checks come first so players who cannot qualify never trigger the event
            // enumeration.
            if (
                    !gameModeType.Equals(GameModeType.JailBreak) ||
                    !matchPlayer.RoleType.Equals(RoleType.Prisoner) ||
                    matchPlayer.Kills < MinimalNumberOfKills
                )
            {
                return false;
            }

            var matchEventHitKillsForPlayer = new MatchEventHitKillsForPlayer(new OtherTeamCollection(matchPlayer, RoleType.Cop), matchPlayer.PlayerId);

            // Count walks every matching kill event, and a Kills total of 30 backed by only 29
            // events still fails.
            return matchEventHitKillsForPlayer.Count() >= MinimalNumberOfKills;
        }
        #endregion Public Methods
    }
}
