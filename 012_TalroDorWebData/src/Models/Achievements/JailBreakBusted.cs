/*
 * Completes for a JailBreak prisoner who scores at least fifteen kills by the sixtieth second,
 * judged from kill events rather than from the Kills total alone. Cheap field checks run first.
 * Only then is MatchEventHitKillsForPlayer built over the team collection made from the player and
 * the Cop role, and its events are read in enumeration order.
 */
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakBusted : MatchPlayerAchievementBase
    {
        #region Constants
        public const Int32 MinimalNumberOfKills = 15;
        /// <summary>
        /// Inclusive: a qualifying kill at exactly 60 seconds still counts.
        /// </summary>
        public const Int32 SecondsBeforeRiotStarts = 60;
        #endregion Constants

        #region Constructor
        public JailBreakBusted(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakBusted, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakBustedDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            if (
                    !gameModeType.Equals(GameModeType.JailBreak) ||
                    !matchPlayer.RoleType.Equals(RoleType.Prisoner) ||
                    matchPlayer.Kills < MinimalNumberOfKills
                )
            {
                return false;
            }

            // The enumeration is lazy, so Count and ElementAt below each rebuild the query from
            // the teams.
            var matchEventHitKillsForPlayer = new MatchEventHitKillsForPlayer(new OtherTeamCollection(matchPlayer, RoleType.Cop), matchPlayer.PlayerId);

            // Kills can exceed the number of matching events. This guard keeps ElementAt(14),
            // which throws when out of range, from running past the end.
            if (matchEventHitKillsForPlayer.Count() < MinimalNumberOfKills)
            {
                return false;
            }

            // Index 14 is the fifteenth event in enumeration order, which is sorted by
            // SecondsFromStart within each team. A value of 58 gives true and 61 gives false.
            return matchEventHitKillsForPlayer.ElementAt(14).SecondsFromStart <= SecondsBeforeRiotStarts;
        }
        #endregion Public Methods
    }
}
